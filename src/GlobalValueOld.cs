/*
 * Keeps game settings and counters in PlayerPrefs behind static properties, so each read and write
 * goes straight to the stored key with no cached copy. Integer properties return a fixed default
 * when their key is absent, and the three Appear getters also create the key with 0 on first read.
 * The two DateTime fields are the only state held in memory: they hold no saved value until their
 * Read method runs, and their Refresh method writes the current field back as a string.
 */
using UnityEngine;
using System;

public class GlobalValueOld : MonoBehaviour
{
    //记分板上需要显示的数字，这个数组里面存放了需要显示在记分板上的所有数字
    //用法：GlobalValue.TheRecordNumber[...]
    public static int[] TheRecordNumber; //0-钱币   1-上限   2-积分   3-炸弹数   4-星星数   5-是否失败  6-等级

    /// <summary>
    /// Renaming any of these key strings leaves values saved under the old key unreachable, and
    /// reads then fall back to their defaults.
    /// </summary>
    private static string coin = "coin";
    private static string apple = "apple";
    private static string sevenDayValue = "sevenDayValue"; //七日刺激次数

    private static string videoAppear = "videoAppear";
    private static string commentAppear = "commentAppear";
    private static string hutuiAppear = "hutuiAppear";

    private static string getNoTest_BL = "getNoTest_BL";

    private static string budan = "budan";

    /// <summary>
    /// The item keys are public, so other code can reach the raw PlayerPrefs entries directly.
    /// </summary>
    public static string item1 = "item1";
    public static string item2 = "item2";
    public static string item3 = "item3";


    public static int Item1
    {
        // Items start at 2 when nothing is saved, unlike the other counters, which start at 0.
        get { return PlayerPrefs.GetInt(item1, 2); }
        set { PlayerPrefs.SetInt(item1, value); }

    }

    public static int Item2
    {
        get { return PlayerPrefs.GetInt(item2, 2); }
        set { PlayerPrefs.SetInt(item2, value); }

    }

    public static int Item3
    {
        get { return PlayerPrefs.GetInt(item3, 2); }
        set { PlayerPrefs.SetInt(item3, value); }

    }




    public static int Coin
    {
        get
        {
            return PlayerPrefs.GetInt(coin, 0);
        }
        set
        {
            PlayerPrefs.SetInt(coin, value);
        }
    }

    public static int Apple
    {
        get
        {
            return PlayerPrefs.GetInt(apple, 0);
        }
        set
        {
            PlayerPrefs.SetInt(apple, value);
        }
    }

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

    public static int VideoAppear
    {
        get
        {
            // GetInt would already return 0 for a missing key; writing it here only makes the key
            // exist, so later HasKey checks see it.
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

    public static int HutuiAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(hutuiAppear))
            {
                PlayerPrefs.SetInt(hutuiAppear, 0);
            }
            return PlayerPrefs.GetInt(hutuiAppear, 0);
        }
        set
        {
            PlayerPrefs.SetInt(hutuiAppear, value);
        }
    }

    private static bool allSoundPlay = false;

    public static bool AllSoundPlay
    {
        get
        {
            // Stored as 1 or 0; any other stored number, such as 2, reads as false.
            return PlayerPrefs.GetInt("allSoundPlay", 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("allSoundPlay", value == true ? 1 : 0);
        }
    }

    public static int GetNoTest_BL //是否为过审状态 兼容过审
    {
        get
        {
            // Reads as 100 until something stores a value.
            return PlayerPrefs.GetInt(getNoTest_BL, 100);
        }
        set
        {
            PlayerPrefs.SetInt(getNoTest_BL, value);
        }
    }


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


    //抽奖时间
    public static DateTime LastChoujiangTime;

    public static void ReadLastChoujiangTime()
    {
        string time = PlayerPrefs.GetString("LastChoujiangTime");
        // GetString gives an empty string for a missing key, so a first run lands here: the time
        // becomes one day before now and is saved, so a call at noon stores the previous day's
        // noon.
        if (time == string.Empty)
        {
            LastChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
        else
        {
            // Any text that DateTime.Parse rejects is treated like a missing value: reset to one
            // day ago and written back over the bad string.
            try
            {
                LastChoujiangTime = DateTime.Parse(time);
                Debug.Log("读取上次抽奖时间：" + LastChoujiangTime);
            }
            catch (Exception)
            {
                Debug.Log("bug");
                LastChoujiangTime = DateTime.Now.AddDays(-1);
                RefreshLastChoujiangTime();
            }
        }

    }

    /// <summary>
    /// Writes whatever LastChoujiangTime holds, so callers must set the field first; ToString uses
    /// the current culture's default format, which is the form the Read method later parses.
    /// </summary>
    public static void RefreshLastChoujiangTime()
    {
        Debug.Log("保存抽奖时间：" + LastChoujiangTime);
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }

    /// <summary>
    /// 自动按钮打开页面的时间
    /// </summary>
    public static DateTime LastAutoOpenChoujiangTime;

    /// <summary>
    /// Same read-or-reset pattern as ReadLastChoujiangTime, for LastAutoOpenChoujiangTime; a
    /// missing or unparsable value becomes one day before now and is saved.
    /// </summary>
    public static void ReadLastAutoOpenChoujiangTime()
    {
        string time = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        if (time == string.Empty)
        {
            LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastAutoOpenChoujiangTime();
        }
        else
        {
            try
            {
                LastAutoOpenChoujiangTime = DateTime.Parse(time);
                Debug.Log("读取上次自动打开转盘时间：" + LastAutoOpenChoujiangTime);
            }
            catch (Exception)
            {
                Debug.Log("bug");
                LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
                RefreshLastAutoOpenChoujiangTime();
            }
        }

    }

    /// <summary>
    /// Unlike RefreshLastChoujiangTime, this saves without logging.
    /// </summary>
    public static void RefreshLastAutoOpenChoujiangTime()
    {
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }

    /// <summary>
    /// Defaults to 0. Its key field sits below but is a static initializer, so it is set before any
    /// access to this property.
    /// </summary>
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

    private static string getShowAdsLevel = "getShowAdsLevel";

}
