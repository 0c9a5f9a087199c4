/*
 * The score of the current DashyCube run; Reset zeroes it.
 */
using UnityEngine;

namespace DashyCube
{
    public class ScoreManager : MonoBehaviour
    {
        public static ScoreManager Instance { get; private set; }
        public int Score;

        void Awake()
        {
            Instance = this;
        }

        public void Reset()
        {
            Score = 0;
        }
    }
}
