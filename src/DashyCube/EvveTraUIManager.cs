/*
 * The mode buttons of DashyCube: SelectMode sets the game mode, raises SetMode and starts play.
 */
using System;
using UnityEngine;

namespace DashyCube
{
    public class EvveTraUIManager : MonoBehaviour
    {
        public static event Action SetMode;

        public void SelectMode(int mode)
        {
            EvveTraGameManager.gameMode = mode;
            SetMode?.Invoke();
            EvveTraGameManager.Instance.StartGame();
        }
    }
}
