/*
 * Shows a reward: ShowRewardUI shows the amount on rewardText and adds it to the coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardUIManager : MonoBehaviour
{
    public static RewardUIManager instance;
    public Text rewardText;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardUI(int amount)
    {
        rewardText.text = "+" + amount;
        rewardText.gameObject.SetActive(true);
        DashyCube.CoinManager.Instance.AddCoins(amount);
    }
}
