/*
 * Handles a tap on a shop button. It scans the ItemShop entries whose Id matches ItemId and either
 * buys the item, offers a video or toast when money is short, or equips an item already bought.
 * Money checks and deductions go through ShopManager. The equipped choice is saved to PlayerPrefs
 * under a key chosen by the current ScrollSnapRect page, and UpdateMiniTool later reads that key
 * as a sprite index.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// 购买 按钮
/// 
/// </summary>
public class BuyButton : MonoBehaviour
{
    /// <summary> 物品Id </summary>
    public int ItemId;
    /// <summary> 按钮图标 </summary>
    public Image ButtonIcon;

    /// <summary>
    /// 
    /// 购买物品
    /// 
    /// </summary>
    public void ButItem()
    {
        // Every list entry is checked, so duplicate Ids would each take a branch in the same call.
        for (int i = 0; i < ItemShop.Instance.ItemsList.Count; i++)
        {
            //检测 点击的按钮于物品列表的那个按钮 id 匹配，匹配了 && 没有购买 && 且能购买时
            if (ItemShop.Instance.ItemsList[i].Id == ItemId && !ItemShop.Instance.ItemsList[i].Bought && ShopManager.Instance.RequestMoney(ItemShop.Instance.ItemsList[i].Price))
            {
                //标记物品 已经购买
                ItemShop.Instance.ItemsList[i].Bought = true;
                //扣除玩家授予物品的金额
                ShopManager.Instance.ReduceMoney(ItemShop.Instance.ItemsList[i].Price);
                //刷新 按钮图标
                UpdateButtonIcon();
                //播放音效
                ShopManager.Instance.CurrentItemId = ItemId;
                // A purchase records CurrentItemId but leaves the Axes, Hammers and Picks keys
                // untouched; those keys are written by Using when an already bought item is
                // tapped.
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);

            }

            // 钱不够的情况
            else if (ItemShop.Instance.ItemsList[i].Id == ItemId && !ItemShop.Instance.ItemsList[i].Bought && !ShopManager.Instance.RequestMoney(ItemShop.Instance.ItemsList[i].Price))
            {
                //显示视频
                if (GlobalValue.VideoAppear == 1)
                {
                    // The list index, not the Id, is stored in selectedPanID before video 3 is
                    // requested from the main camera's Service.
                    ItemShop.Instance.selectedPanID = i;
                    Camera.main.GetComponent<Service>().CallVideo(3);
                }
                //显示，弹Toast
                else
                {
                    // Calls a showToast method on the current Unity player activity through JNI,
                    // so this path needs an Android build.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject joToast = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    string msg = ("金币不足");
                    joToast.Call("showToast", msg);
                }
            }
            else if (ItemShop.Instance.ItemsList[i].Id == ItemId && ItemShop.Instance.ItemsList[i].Bought)
            {
                // 使用
                Using(i);
                // 设定当前皮肤
                ShopManager.Instance.CurrentItemId = ItemId;
            }
        }
    }

    /// <summary>
    /// 
    /// 更新按钮图标
    /// 
    /// </summary>
    private void UpdateButtonIcon()
    {
        ItemShop.Instance.UpdateBuyButtons();
    }

    /// <summary>
    /// 
    /// 使用
    /// 
    /// </summary>
    /// <param name="id"></param>
    private void Using(int id)
    {
        // The key written depends on the visible shop page (0 axes, 1 hammers, 2 picks), and the
        // stored value is the list index passed in; any other page saves nothing but still plays
        // the animation.
        switch (ScrollSnapRect.CurrentPage)
        {
            case 0:
                PlayerPrefs.SetInt("Axes", id);
                break;

            case 1:
                PlayerPrefs.SetInt("Hammers", id);
                break;

            case 2:
                PlayerPrefs.SetInt("Picks", id);
                break;
        }

        // 选择皮肤的动画
        ShopManager.DownAnimation();
    }
}
