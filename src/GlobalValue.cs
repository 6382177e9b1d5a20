/*
 * Holds game-wide state in static members. Most properties read and write integers directly
 * through PlayerPrefs, so every get and set goes to storage and the values survive restarts.
 * TheRecordNumber and the two DateTime fields live only in memory until other code fills them.
 * Each Read method loads a stored time string into its field, and the matching Refresh method
 * writes the field back. Call Read before relying on a field, because until then it holds
 * DateTime's default value.
 */
using UnityEngine;
using System;

public class GlobalValue : MonoBehaviour
{
    /// <summary>
    /// 玩家的分数记录，每关10个记录
    /// </summary>
    public static int[] TheRecordNumber;

    /// <summary>
    /// This plain field has no link to the AllSoundPlay property below, which reads its own
    /// PlayerPrefs key.
    /// </summary>
    public static bool allSoundPlay;

    public static DateTime LastChoujiangTime; //上次抽奖时间
    public static DateTime LastAutoOpenChoujiangTime;//上次自动弹出抽奖时间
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
    public static int VideoAppear
    {
        get
        {
            // When the key is missing, 0 is stored first, so simply reading this property creates
            // the key.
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
    public static int UITpyeAppear
    {
        get
        {
            // A missing key is seeded with 1, so a fresh install reports UI type 1.
            if (!PlayerPrefs.HasKey(uiTpyeAppear))
            {
                PlayerPrefs.SetInt(uiTpyeAppear, 1);
            }
            return PlayerPrefs.GetInt(uiTpyeAppear, 1);
        }
        set
        {
            PlayerPrefs.SetInt(uiTpyeAppear, value);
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

    public static bool AllSoundPlay
    {
        get
        {
            // Stored as 1 for true and 0 for false. A missing key, or any value other than 1,
            // reads as false.
            return PlayerPrefs.GetInt("allSoundPlay", 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("allSoundPlay", value ? 1 : 0);
        }
    }
    public static int GetNoTest_BL
    {
        get
        {
            // Falls back to 100, not 0, when the key is absent, and nothing is written on read.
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
    /// <summary>
    /// These are the key strings for the properties above. All except coin are public and not
    /// readonly, so reassigning one points its property at a different key.
    /// </summary>
    private static string coin = "Coin";
    public static string apple = "apple";
    public static string sevenDayValue = "sevenDayValue";
    public static string videoAppear = "videoAppear";
    public static string uiTpyeAppear = "uiTpyeAppear";
    public static string commentAppear = "commentAppear";

    public static string getNoTest_BL = "getNoTest_BL";
    public static string budan = "budan";
    public static string getShowAdsLevel = "getShowAdsLevel";
    /// <summary>
    /// 读取上次抽奖时间
    /// </summary>
    public static void ReadLastChoujiangTime()
    {
        string time = PlayerPrefs.GetString("LastChoujiangTime");
        // GetString returns an empty string for a key that was never stored. In that case the time
        // is set one day back and saved.
        if (time == string.Empty)
        {
            LastChoujiangTime = DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
        else
        {
            try
            {
                // DateTime.Parse uses the current culture, the same one ToString uses in
                // RefreshLastChoujiangTime. Any parse failure falls back to yesterday and
                // overwrites the stored text.
                LastChoujiangTime = DateTime.Parse(time);
            }
            catch (Exception)
            {
                LastChoujiangTime = DateTime.Now.AddDays(-1);
                RefreshLastChoujiangTime();
            }
        }
    }

    /// <summary>
    /// 更新上次抽奖时间
    /// </summary>
    public static void RefreshLastChoujiangTime()
    {
        // Saves whatever LastChoujiangTime holds right now, so callers must set the field before
        // calling this.
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }

    /// <summary>
    /// 读取上次自动弹出抽奖时间
    /// </summary>
    public static void ReadLastAutoOpenChoujiangTime()
    {
        string time = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        // Follows the same scheme as ReadLastChoujiangTime. Missing or unparsable text gives the
        // current time minus one day, so a read at noon yields noon of the previous day, which is
        // then saved.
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
            }
            catch (Exception)
            {
                LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1);
                RefreshLastAutoOpenChoujiangTime();
            }
        }
    }

    /// <summary>
    /// 更新上次自动弹出抽奖时间
    /// </summary>
    public static void RefreshLastAutoOpenChoujiangTime()
    {
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }
}
