/*
 * The shop's chosen item; a watched video buys it with Buy2.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour
{
    public static ShopHandler instance;
    public ShopItem selectedItem;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A shop item (an Item with its price); Buy2 marks it bought without paying, the video paid.
    /// </summary>
    [System.Serializable]
    public class ShopItem : Item
    {
        public void Buy2()
        {
            Bought = true;
        }
    }
}
