/*
 * Holds the same PlayerPrefs-backed properties and key strings as GlobalValueOld, so both classes
 * read and write the same stored values and a change made through one shows up through the other.
 * Integer properties return a default when the key is absent, the Appear getters also create the
 * key, and the two DateTime fields stay at their default until the matching Read method loads
 * them.
 */
using UnityEngine;
using System;

public class GlobalValue_SuperDog : MonoBehaviour
{
    //0-钱币   1-上限   2-积分   3-炸弹数   4-星星数   5-是否失败  6-等级
    public static int[] TheRecordNumber;

    /// <summary>
    /// These keys must match GlobalValueOld's for the two classes to share saved data; changing one
    /// side splits them.
    /// </summary>
    private static string coin = "coin";
    private static string apple = "apple";
    private static string sevenDayValue = "sevenDayValue";

    private static string videoAppear = "videoAppear";
    private static string commentAppear = "commentAppear";
    private static string hutuiAppear = "hutuiAppear";

    private static string getNoTest_BL = "getNoTest_BL";

    private static string budan = "budan";

    private static string getShowAdsLevel = "getShowAdsLevel";

    public static string item1 = "item1";
    public static string item2 = "item2";
    public static string item3 = "item3";

    private static bool allSoundPlay = false;

    public static DateTime LastChoujiangTime;
    public static DateTime LastAutoOpenChoujiangTime;

    public static int Item1
    {
        // Each item count reads as 2 until a value is stored.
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
        get { return PlayerPrefs.GetInt(coin, 0); }
        set { PlayerPrefs.SetInt(coin, value); }
    }

    public static int Apple
    {
        get { return PlayerPrefs.GetInt(apple, 0); }
        set { PlayerPrefs.SetInt(apple, value); }
    }

    public static int SevenDayValue
    {
        get { return PlayerPrefs.GetInt(sevenDayValue, 0); }
        set { PlayerPrefs.SetInt(sevenDayValue, value); }
    }

    public static int VideoAppear
    {
        get
        {
            // Writes 0 the first time the key is missing, so HasKey is true afterwards; the
            // returned value is 0 either way.
            if (!PlayerPrefs.HasKey(videoAppear))
            {
                PlayerPrefs.SetInt(videoAppear, 0);
            }
            return PlayerPrefs.GetInt(videoAppear, 0);
        }
        set { PlayerPrefs.SetInt(videoAppear, value); }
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
        set { PlayerPrefs.SetInt(commentAppear, value); }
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
        set { PlayerPrefs.SetInt(hutuiAppear, value); }
    }

    public static bool AllSoundPlay
    {
        // Only a stored 1 counts as true.
        get { return PlayerPrefs.GetInt("allSoundPlay", 0) == 1; }
        set { PlayerPrefs.SetInt("allSoundPlay", value ? 1 : 0); }
    }

    public static int GetNoTest_BL
    {
        // Reads as 100 while unset.
        get { return PlayerPrefs.GetInt(getNoTest_BL, 100); }
        set { PlayerPrefs.SetInt(getNoTest_BL, value); }
    }

    public static int Budan
    {
        get { return PlayerPrefs.GetInt(budan, 0); }
        set { PlayerPrefs.SetInt(budan, value); }
    }

    public static int GetShowAdsLevel
    {
        get { return PlayerPrefs.GetInt(getShowAdsLevel, 0); }
        set { PlayerPrefs.SetInt(getShowAdsLevel, value); }
    }

    /// <summary>
    /// Call before using LastChoujiangTime; until then it holds DateTime's default value.
    /// </summary>
    public static void ReadLastChoujiangTime()
    {
        string saved = PlayerPrefs.GetString("LastChoujiangTime");
        // A missing key yields an empty string, so a first run sets the time to one day before
        // now, saves it and returns; for example a first call at 09:00 stores 09:00 of the
        // previous day.
        if (saved == string.Empty)
        {
            LastChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
            return;
        }
        try
        {
            LastChoujiangTime = DateTime.Parse(saved);
            Debug.Log("读取上次抽奖时间：" + LastChoujiangTime);
        }
        catch (Exception)
        {
            // An unparsable saved string is overwritten with one day before now, the same as a
            // missing one.
            Debug.Log("bug");
            LastChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
    }

    public static void RefreshLastChoujiangTime()
    {
        Debug.Log("保存抽奖时间：" + LastChoujiangTime);
        // Saved in the current culture's default format, which DateTime.Parse in the Read method
        // reads back.
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }

    /// <summary>
    /// Same load-or-reset steps as ReadLastChoujiangTime, applied to LastAutoOpenChoujiangTime.
    /// </summary>
    public static void ReadLastAutoOpenChoujiangTime()
    {
        string saved = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        if (saved == string.Empty)
        {
            LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastAutoOpenChoujiangTime();
            return;
        }
        try
        {
            LastAutoOpenChoujiangTime = DateTime.Parse(saved);
            Debug.Log("读取上次自动打开转盘时间：" + LastAutoOpenChoujiangTime);
        }
        catch (Exception)
        {
            Debug.Log("bug");
            LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastAutoOpenChoujiangTime();
        }
    }

    public static void RefreshLastAutoOpenChoujiangTime()
    {
        // Saves the field as it stands; set LastAutoOpenChoujiangTime before calling.
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }
}
