/*
 * The daily reward: GetRandomReward gives a random amount from minReward to maxReward.
 */
using UnityEngine;

namespace SgLib
{
    public class DailyRewardController : MonoBehaviour
    {
        public static DailyRewardController Instance;
        public int minReward = 20;
        public int maxReward = 50;

        void Awake()
        {
            Instance = this;
        }

        public int GetRandomReward()
        {
            return Random.Range(minReward, maxReward + 1);
        }
    }
}
