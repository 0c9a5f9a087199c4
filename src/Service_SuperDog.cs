/*
 * Bridges the game and native Android code. Each Call method looks up UnityPlayer's current
 * activity and invokes a Java method by name. The string-taking callbacks parse the reply into
 * GlobalValue or static fields, or grant rewards. Rewarded video and comment requests work in two
 * steps: CallVideo or CallComment stores the pending ids in static fields, and the matching
 * callback later reads them to pick the reward. Awake loads the saved record flags and, unless
 * UnityEditor is true, asks Android whether the video and comment buttons should show. Unlike
 * Service_HotDog, it publishes no static instance, has no vibration call, and uses its own reward
 * table.
 */
using System;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using UnityEngine;



public class Service_SuperDog : MonoBehaviour
{
    public GameObject play;

    static int order_num = 99;
    /// <summary>
    /// Pending rewarded-video ids, written by CallVideo and read by GetVideoCallback. The value 99
    /// matches no branch, so it marks nothing pending.
    /// </summary>
    public static int gameID = 99;
    public static int rewardID = 99;
    /// <summary>
    /// Pending comment request, written by CallComment and read by GetCmCallback. It is reset to 99
    /// after a successful reply.
    /// </summary>
    public static int order_num2 = 99;

    /// <summary>
    /// Filled by GetUIType with the UI type that GetChangeScene requests.
    /// </summary>
    public static int scene01;
    /// <summary>
    /// False by default, so Awake talks to Android unless something sets this to true first.
    /// </summary>
    public static bool UnityEditor;
    public static int nameGroup;
    /// <summary>
    /// Static counter that the (3,2) video reward increments. It lasts across scene loads but is
    /// not saved to PlayerPrefs.
    /// </summary>
    public static int skinitem;

    // Use this for initialization

    void Awake()
    {
        // GetCmCallback writes index 6 of this array and saves it under the same key, so the array
        // needs at least seven entries.
        GlobalValue.TheRecordNumber = (PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10));
        // Restores normal speed in case the previous scene left time paused.
        Time.timeScale = 1f;
        if (UnityEditor == false)
        {
            // Only the Main scene triggers the cdkey check. The button queries below run in every
            // scene.
            if (SceneManager.GetActiveScene().name == "Main")
            {
                CallCheckAgain();
            }

            CallVideoAppeared();
            CallCommentAppeared();
        }
    }
    public void CallInMenu()
    {
        // Every Call method does this same lookup of the UnityPlayer class's static
        // currentActivity, then invokes a Java method by name. Nothing is cached.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Maps_Screen");
    }
    public void CallInGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Game_Screen");
    }
    // 检测能否显示广告
    public void CallVideoAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Video_Button");
    }

    // 接收安卓回调的方法 
    public void GetValueOfVideoCallback(string str)
    {
        // Int32.Parse throws on text that isn't a number. VideoRewardScripts shows its object only
        // when the stored value is 1.
        int i_result = Int32.Parse(str);
        GlobalValue.VideoAppear = i_result;
    }

    // 调用安卓异步方法 返回值实际上就是java里面返回void
    public void CallVideo(int _gameID, int _rewardID)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // The ids are saved before the Java call so that GetVideoCallback can match the reply to
        // the requested reward.
        gameID = _gameID;
        rewardID = _rewardID;
        jo.Call("show_Inter_Video_Ad", gameID, rewardID);

        
    }
   

    // 接收方法 
    public void GetVideoCallback(string str)
    {

        // Boolean.Parse takes "true" or "false" in any letter case and throws otherwise. A false
        // reply grants nothing and leaves gameID set.
        bool b_result = Boolean.Parse(str);
        
        if (b_result == true)
        {
            // The reward depends on the pending pair. (0,1) adds 500 coins. (1,2) unlocks the
            // current character. (2,2) adds 50 through CoinManager. (3,2) increments skinitem.
            // (4,2) adds 100 to Bill. (7,2) adds 30 special points. (8,1) continues play. (8,2)
            // adds 50 apples. Every other pair, including all of 5 and 6, does nothing.
            if (gameID == 0)
            {
                if (rewardID == 1)
                {
                    GlobalValue.Coin += 500;
                }
            }
            else if (gameID == 1)
            {
                if (rewardID == 1)
                {

                }
                else if (rewardID == 2)
                {
                    // 0 = 已解锁,1 =未解锁
                    GameObject.Find(PlayerPrefs.GetInt("CurrentChar").ToString()).GetComponent<PlayerLock>().isLock = false;
                    // Saves 0 under the key that is the current character's number, so the unlock
                    // persists. The line above unlocks the scene object with that same name, which
                    // GameObject.Find can only see if it is active.
                    PlayerPrefs.SetInt(PlayerPrefs.GetInt("CurrentChar").ToString(), 0);
                }


            }
            else if (gameID == 2)
            {
                if (rewardID == 1)
                {


                }
                else if (rewardID == 2)
                {
                    // Needs an active CoinManager in the scene, because GameObject.Find skips
                    // inactive objects.
                    GameObject.Find("CoinManager").GetComponent<DashyCube.CoinManager>().AddCoins(50);
                }
            }
            else if (gameID == 3)
            {
                if (rewardID == 1)
                {


                }
                else if (rewardID == 2)
                {
                    
                    skinitem++;
                    
                }
            }
            else if (gameID == 4)
            {

                if (rewardID == 1)
                {


                }
                else if (rewardID == 2)
                {
                    // GetInt yields 0 for a missing key, so the first reward stores 100.
                    PlayerPrefs.SetInt("Bill", PlayerPrefs.GetInt("Bill") + 100);
                }
            }
            else if (gameID == 5)
            {
                if (rewardID == 1) {


                }
                else if (rewardID == 2) {
                    
                    

                }
            }
            else if (gameID == 6)
            {

                
            }
            else if (gameID == 7)
            {
                if (rewardID == 1)
                {
                    
                    
                }
                else if (rewardID == 2)
                {
                    
                    ScoreHandler.instance.specialPoints += 30;
                }

            }
            else if (gameID == 8)
            {
                if (rewardID == 1)
                {
                    // Requires an active GamePlayManager object in the current scene.
                    GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ContinuePlay();
                    
                }
                else if (rewardID == 2)
                {
                    
                    GlobalValue.Apple += 50;
                    // Refreshes the apple display after the count changes.
                    GameObject.Find("GeneralFunction").GetComponent<GeneralFunction>().UpdateApple();
                }

            }

            // Only gameID is cleared. 99 matches no branch, so a duplicate success reply grants
            // nothing until the next CallVideo.
            gameID = 99;
        }


    }


    // 在场景切换前使用，原生语言检测能否显示广告，原生语言判断显示哪个UI界面，再通过调用Service_SuperDog.scene01调用不同的预制体
    public void GetChangeScene()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_UI_Type");
    }
    public void GetUIType(string str)
    {
        Int32 i_result = Int32.Parse(str);
        // A reply that isn't a number throws here, and scene01 keeps its old value.
        Service_SuperDog.scene01 = i_result;
    }



    // 监测能否显示卖萌，如果可以则显示卖萌按钮
    public void CallCommentAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Cm_Button");
    }

    // 接收安卓回调的方法 
    public void GetValueOfCommentCallback(string str)
    {
        int i_result = Int32.Parse(str);
        // The stored flag is refreshed after each successful comment reply, through the
        // CallCommentAppeared call in GetCmCallback.
        GlobalValue.CommentAppear = i_result;
    }

    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stored so that GetCmCallback knows which reward applies. The same number is also sent to
        // the Java dialog.
        order_num2 = num;
        jo.Call("show_Cm_Dialog", order_num2);
    }

    // 接收卖萌回调
    public void GetCmCallback(string str)
    {
        bool mFocus = Boolean.Parse(str);

        if (mFocus == true)
        {
            // Request 1 adds 5000 coins and sets record slot 6. Request 2 only sets slot 6. Both
            // save the array immediately.
            if (order_num2 == 1)
            {
                GlobalValue.Coin += 5000;
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);


                if (SceneManager.GetActiveScene().name == "4.Start")
                {

                }
            }
            else if (order_num2 == 2)
            {
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }
            // Clears the pending request, then asks Android again whether the comment button
            // should still be shown.
            order_num2 = 99;
            CallCommentAppeared();
        }

    }




    //  1.调用安卓的互推游戏方法 go_To_Hutui_App_Detail
    public void CallHutui()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("go_To_Hutui_App_Detail");
    }

    // 2.显示cdkey填写按钮 show_Ex_Dialog();

    public void CallCdkey()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Ex_Dialog");
    }
    public void GetEx_ID(string str)
    {
        //1.增加金额

        Int32 str2 = Int32.Parse(str);
        // Codes 1 to 10 each add 500 times the code in coins, so 4 adds 2000. Any other code adds
        // nothing.
        if (str2 == 1)
        {
            GlobalValue.Coin += 500;
        }
        else if (str2 == 2)
        {
            GlobalValue.Coin += 1000;
        }
        else if (str2 == 3)
        {
            GlobalValue.Coin += 1500;
        }
        else if (str2 == 4)
        {
            GlobalValue.Coin += 2000;
        }
        else if (str2 == 5)
        {
            GlobalValue.Coin += 2500;
        }
        else if (str2 == 6)
        {
            GlobalValue.Coin += 3000;
        }
        else if (str2 == 7)
        {
            GlobalValue.Coin += 3500;
        }
        else if (str2 == 8)
        {
            GlobalValue.Coin += 4000;
        }
        else if (str2 == 9)
        {
            GlobalValue.Coin += 4500;
        }
        else if (str2 == 10)
        {
            GlobalValue.Coin += 5000;
        }


    }

    // 3.显示试玩游戏按钮 CallGetNoTest_BL
    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_NoTest_BL");
    }

    public void GetPercentCallback(string str)
    {
        Int32 str2 = Int32.Parse(str);
        // Stores the parsed trial-game value. Text that isn't a number throws before anything is
        // stored.
        GlobalValue.GetNoTest_BL = str2;
    }

    // 4.检测游戏进入广告间隔  CallShowAdsLevel（）
    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Ad_Level");
    }

    public void GetShowAdsLevel(string str)
    {
        Int32 i_result = Int32.Parse(str);
        // Stores the ad-interval level from the reply, with the same throw-on-bad-text rule as the
        // other callbacks.
        GlobalValue.GetShowAdsLevel = i_result;
    }

    // 5.正常显示插屏广告
    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }

    // 6.监测和发送cdkey的方法 checkSendFlag_Again
    public void CallCheckAgain()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("checkSendFlag_Again");
    }
    // 7. 传入一个字符串通过Toast显示
    public void CallShowToast(string message)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showToast", message);
    }

    //退出游戏
    public void GameExit()
    {
        // The exit call reaches Android only from Main or Main2. In other scenes nothing happens.
        if (SceneManager.GetActiveScene().name == "Main" || SceneManager.GetActiveScene().name == "Main2")
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
        
    }

    
}
