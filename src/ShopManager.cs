/*
 * Keeps the star balance in memory, mirroring the Star PlayerPrefs key. Awake publishes the
 * instance, and Start loads the balance. Every change writes it back and raises UpdateUI, so
 * listeners refresh their display.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance { get; set; }
    public static Action UpdateUI;//事件注册
    
    public int _moneyValue;
    public int CurrentItemId;

    [SerializeField]
    public static Action DownAnimation;//武器升级动画按钮事件

    void Awake()
    {
        Instance = this;//激活当前脚本，使属性Instance可以访问
    }

    // Use this for initialization
    void Start()
    {
        _moneyValue = PlayerPrefs.GetInt("Star");
        UpdateUI.Invoke();
    }

    public void AddMoney(int value)//增加值
    {
        _moneyValue += value;
        PlayerPrefs.SetInt("Star", _moneyValue);
        UpdateUI();
    }

    public void ReduceMoney(int value)//减少值
    {
        _moneyValue -= value;
        PlayerPrefs.SetInt("Star", _moneyValue);
        UpdateUI();
    }

    /// <summary>
    /// Only checks the balance and never deducts. Callers must follow a true result with
    /// ReduceMoney, which itself does no check.
    /// </summary>
    public bool RequestMoney(int amount)//返回是否可以进行升级替换的判断
    {
        if (_moneyValue >= amount)
        {
            return true;
        }
        AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.NoMoneySound);//没有星星音效

        return false;
    }


    public int GetMoneyValue
    {
        get
        {
            return _moneyValue;
        }
    }
}
