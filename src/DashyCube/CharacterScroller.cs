/*
 * The character picker: UnlockCharacter2 hides the lock of the character on show, whose saved key
 * is Service.ce, once that key holds 1 (a paid video sets it).
 */
using UnityEngine;

namespace DashyCube
{
    public class CharacterScroller : MonoBehaviour
    {
        public static CharacterScroller Instance { get; private set; }
        public GameObject lockIcon;

        void Awake()
        {
            Instance = this;
        }

        public void UnlockCharacter2()
        {
            lockIcon.SetActive(PlayerPrefs.GetInt(Service.ce, 0) != 1);
        }
    }
}
