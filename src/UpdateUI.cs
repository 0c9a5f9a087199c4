/*
 * Shows the Star balance in a text field, refreshed whenever ShopManager or Service raises its
 * update event while this object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateUI : MonoBehaviour
{


    public Text MoneyText;

    void OnEnable()//当GameObject被激活时，注册事件
    {
        ShopManager.UpdateUI += UpdateCurrentUI;
        Service._UpdateUI += UpdateCurrentUI;
    }

    void OnDisable()//当GameObject被禁用时，注销事件
    {
        ShopManager.UpdateUI -= UpdateCurrentUI;
        Service._UpdateUI -= UpdateCurrentUI;
    }

    void UpdateCurrentUI()//委托方法，更改数据，更新UI
    {

        MoneyText.text = PlayerPrefs.GetInt("Star")+ " ";
    }
}
