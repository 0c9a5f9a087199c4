/*
 * Keeps game-wide values as static members, most of them thin properties that read and write
 * PlayerPrefs under fixed keys. Every read therefore reflects the saved value, and every set saves
 * at once. Some getters store their default when the key is absent, while others only return it,
 * which matters to code that tests HasKey. Two lottery timestamps live in static fields and move
 * to and from PlayerPrefs as strings through paired Read and Refresh methods, which must run
 * before the fields are used. The serializable Item class, also declared here, is the record that
 * ItemShop's list holds for each shop entry.
 */
using System;
using UnityEngine;

public class GlobalValue : MonoBehaviour
{
    /// <summary>
    /// 糖果1:金币
    /// </summary>
    private static string star = "Star";
    private static string coin = "Coin";
    public static string apple = "apple";

    /// <summary>
    /// 没过关的次数
    /// </summary>
    public static int[] TheRecordNumber;

    /// <summary>
    /// 声音是否完成
    /// </summary>
    public static bool allSoundPlay;

    // ---------------【添加字段】--------------
    public static string sglib_coins = "SGLIB_COINS";

    public static string sevenDayValue = "sevenDayValue";
    public static string videoAppear = "videoAppear";

    public static string uiTpyeAppear = "uiTpyeAppear";

    public static string commentAppear = "commentAppear";

    /// <summary>
    /// These hold meaningful values only after the matching Read method runs; before that they are
    /// DateTime's default.
    /// </summary>
    public static DateTime LastChoujiangTime;
    public static DateTime LastAutoOpenChoujiangTime;

    public static string getNoTest_BL = "getNoTest_BL";
    public static string budan = "budan";

    public static string getShowAdsLevel = "getShowAdsLevel";

    #region --------------------- 【✧金币✧】-------------------
    /// <summary>
    /// 
    /// ★ 糖果1: 金币
    /// 
    /// </summary>
    public static int Star
    {
        get
        {
            // Returns 0 when no value has been saved.
            return PlayerPrefs.GetInt
            (
                star, 0
            );
        }

        set
        {
            PlayerPrefs.SetInt
            (
                star, value
            );
        }
    }

    public static int Apple
    {
        get
        {
            return PlayerPrefs.GetInt
            (
                apple, 0
            );
        }

        set
        {
            PlayerPrefs.SetInt
            (
                apple, value
            );
        }
    }

    /// <summary>
    /// 总数量 = 金币
    /// </summary>
    public static int Coin
    {
        get
        {
            return PlayerPrefs.GetInt
            (
                coin, 0
            );
        }

        set
        {
            PlayerPrefs.SetInt
            (
                coin, value
            );
        }
    }
    #endregion --------------------- 【✧金币✧】-------------------

    #region -----------------【签到】
    // ---------添加必要参数数量---------
    public static int SevenDayValue
    {
        get
        {
            return PlayerPrefs.GetInt(sevenDayValue, 0);
        }
        set
        {
            PlayerPrefs.SetInt(sevenDayValue, value);
        }
    }
    #endregion -----------------【签到】


    #region----------------【视频 - 服务器返回值】-------------------
    /// <summary>
    /// 
    /// 服务器返回值 -- 是视频（Integer.Parse()）
    /// 
    /// </summary>
    public static int VideoAppear
    {
        get
        {
            // Writing the default means the key exists after the first read, so later HasKey
            // checks see 0 rather than a missing key.
            if (!PlayerPrefs.HasKey(videoAppear))
            {
                PlayerPrefs.SetInt(videoAppear, 0);
            }
            return PlayerPrefs.GetInt(videoAppear, 0);
        }
        set
        {
            PlayerPrefs.SetInt(videoAppear, value);
        }
    }
    #endregion----------------【视频 - 服务器返回值】-------------------


    // ---------UI界面显示--------
    public static int UITpyeAppear
    {
        get
        {
            //当查不找本地组件UITpyeAppear属性时,默认为1
            if (!PlayerPrefs.HasKey(uiTpyeAppear))
            {
                // The default here is 1, so a fresh install selects the first main UI scene.
                PlayerPrefs.SetInt(uiTpyeAppear, 1);
            }
            return PlayerPrefs.GetInt(uiTpyeAppear, 1);
        }
        set
        {
            PlayerPrefs.SetInt(uiTpyeAppear, value);
        }
    }


    /// <summary>
    /// 
    /// 服务器返回值 差评语
    /// 
    /// </summary>
    public static int CommentAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(commentAppear))
            {
                PlayerPrefs.SetInt(commentAppear, 0);
            }
            return PlayerPrefs.GetInt(commentAppear, 0);
        }
        set
        {
            PlayerPrefs.SetInt(commentAppear, value);
        }
    }

    /// <summary>
    /// 
    /// 声音（Bool类型）
    /// 
    /// </summary>
    public static bool AllSoundPlay
    {
        get
        {
            // Stored as 1 or 0 under its own key; it does not read or change the static
            // allSoundPlay field.
            return PlayerPrefs.GetInt("allSoundPlay", 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("allSoundPlay", value ? 1 : 0);
        }
    }

    // ------100 - 获取200新逻辑百分比字段------
    public static int GetNoTest_BL
    {
        get
        {
            // Defaults to 100 when unset and, unlike VideoAppear, does not write the default back.
            return PlayerPrefs.GetInt(getNoTest_BL, 100);
        }
        set
        {
            PlayerPrefs.SetInt(getNoTest_BL, value);
        }
    }

    // ---------补单机制数值---------
    public static int Budan
    {
        get
        {
            return PlayerPrefs.GetInt(budan, 0);
        }

        set
        {
            PlayerPrefs.SetInt(budan, value);
        }
    }


    // ---------串通客户端，回调游戏中出NA什么广告，方便统计用户跳转位置  --- start--------
    public static int GetShowAdsLevel
    {
        get
        {
            return PlayerPrefs.GetInt(getShowAdsLevel, 0);
        }

        set
        {
            PlayerPrefs.SetInt(getShowAdsLevel, value);
        }
    }
    // ---------串通客户端，回调游戏中出NA什么广告，方便统计用户跳转位置  --- end--------


    #region 抽奖

    public static void ReadLastChoujiangTime()
    {
        string str = PlayerPrefs.GetString("LastChoujiangTime");
        // Missing or unparseable text falls back to one day before now and saves that, e.g. read
        // at noon the value becomes noon of the previous day.
        if (str == string.Empty)
        {
            LastChoujiangTime = System.DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
        else
        {
            try
            {
                // Parsing uses the current culture, matching the ToString used by
                // RefreshLastChoujiangTime.
                LastChoujiangTime = DateTime.Parse(str);
            }
            catch (Exception)
            {
                LastChoujiangTime = System.DateTime.Now.AddDays(-1);
                RefreshLastChoujiangTime();
            }
        }
    }

    public static void RefreshLastChoujiangTime()
    {
        // Persists whatever the field holds, so callers set LastChoujiangTime first and then call
        // this.
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }


    public static void ReadLastAutoOpenChoujiangTime()
    {
        // Follows the same fallback and persistence rules as ReadLastChoujiangTime, under its own
        // key.
        string str = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        if (str == string.Empty)
        {
            LastAutoOpenChoujiangTime = System.DateTime.Now.AddDays(-1);
            RefreshLastAutoOpenChoujiangTime();
        }
        else
        {
            try
            {
                LastAutoOpenChoujiangTime = DateTime.Parse(str);
            }
            catch (Exception)
            {
                LastAutoOpenChoujiangTime = System.DateTime.Now.AddDays(-1);
                RefreshLastAutoOpenChoujiangTime();
            }
        }
    }
    public static void RefreshLastAutoOpenChoujiangTime()
    {
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }


    #endregion 抽奖
}

/// <summary>
/// Serializable so Unity can show and save lists of it in the Inspector; this class does not
/// persist Bought to PlayerPrefs.
/// </summary>
[System.Serializable]
public class Item
{
    /// <summary> 价格 </summary>
    public int Price;

    /// <summary> 排序位置 </summary>
    public int Id;

    /// <summary> 是否购买 </summary>
    public bool Bought;
}
