/*
 * The tool shop page of one tool type (the ScrollSnapRect page it was made for). Its items' Bought
 * flags are kept in PlayerPrefs, so they outlive the panel, and each BuyButton below it shows the
 * bought or the buy icon of its item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemShop : MonoBehaviour
{
    public static ItemShop Instance;
    public List<Item> ItemsList;
    /// <summary> The item a watched video unlocks. </summary>
    public int selectedPanID;
    public Sprite BoughtIcon;
    public Sprite BuyIcon;
    string key;

    void Awake()
    {
        Instance = this;
        key = "ItemShop" + ScrollSnapRect.CurrentPage;
        // Until the page has saved flags, the items keep their own.
        bool[] bought = PlayerPrefsExtend.GetBoolArray(key);
        for (int i = 0; i < bought.Length; i++)
        {
            ItemsList[i].Bought = bought[i];
        }
    }

    void Start()
    {
        UpdateBuyButtons();
    }

    /// <summary>
    /// Saves the Bought flags and sets each button's icon from its item.
    /// </summary>
    public void UpdateBuyButtons()
    {
        bool[] bought = new bool[ItemsList.Count];
        for (int i = 0; i < bought.Length; i++)
        {
            bought[i] = ItemsList[i].Bought;
        }
        PlayerPrefsExtend.SetBoolArray(key, bought);
        foreach (BuyButton button in GetComponentsInChildren<BuyButton>())
        {
            Item item = ItemsList.Find(x => x.Id == button.ItemId);
            button.ButtonIcon.sprite = item.Bought ? BoughtIcon : BuyIcon;
        }
    }
}
