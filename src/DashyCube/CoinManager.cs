/*
 * The saved coin total of DashyCube (object "CoinManager"), kept under GlobalValue.sglib_coins.
 */
using UnityEngine;

namespace DashyCube
{
    public class CoinManager : MonoBehaviour
    {
        public static CoinManager Instance { get; private set; }

        public int Coins => PlayerPrefs.GetInt(GlobalValue.sglib_coins, 0);

        void Awake()
        {
            Instance = this;
        }

        public void AddCoins(int amount)
        {
            PlayerPrefs.SetInt(GlobalValue.sglib_coins, Coins + amount);
        }
    }
}
