/*
 * Bridges the Unity games to the Android activity. Methods that talk to the native side get the
 * current activity through UnityPlayer and invoke a named Java method. The string callbacks parse
 * their argument and apply the result. A pending request is matched to its callback only through
 * static marker fields (order_num, order_num1, order_num2): the calling method sets the marker
 * before the Java call, and the callback resets it to 99 after a success. Start caches UI objects
 * by scene name, so GameExit, the shared back handler, can either close a panel or load a hub
 * scene. Coin rewards are written straight to the Coin PlayerPrefs key.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Service : MonoBehaviour 
{

	public static Service instance;//唯一指向这个脚本的对象

	/// <summary>
	/// GetVideoCallback and UpdateUI components subscribe to this. The callback calls Invoke()
	/// directly, so it throws if no handler is attached when case 3 or case 14 runs.
	/// </summary>
	public static Action _UpdateUI;
	/// <summary>
	/// Set by the CallPay methods and by GetBudanCallback, and read by GetPayCallback to choose the
	/// coin pack. 99 means no payment is pending.
	/// </summary>
	private static int order_num=99;//游戏内购标记值
	/// <summary>
	/// Set by CallVideo. It selects the reward branch in GetVideoCallback, which resets it to 99
	/// after a successful video.
	/// </summary>
	public static int order_num1=99;//视频标记值
	public static int order_num2=99;//评论标记值
	/// <summary>
	/// Passed to ShopManager_Rolling.ShopItemVideo in video case 4. It is reset to 99 together with
	/// order_num1, so it must be assigned before the video is requested.
	/// </summary>
	public static int order_num3 = 99;//滚筒内购标记值
	/// <summary>
	/// Used as the PlayerPrefs key that video case 12 sets to 1. It must hold the intended key
	/// before that callback arrives.
	/// </summary>
	public static string ce=" ";
	/// <summary>
	/// Stored by CallVideoSuper. GetVideoCallback does not read gameID or rewardID; it dispatches
	/// on order_num1 alone.
	/// </summary>
	public static int gameID=99;//游戏ID
	public static int rewardID=99;//行为ID
	private GameObject _ShopVideoBtn;//快速武器视频按钮

	public static bool UnityEditor = false;//是否通过Unity激活SDK功能

	private int _Star;//星星
	private int _Coin;//金币
	private GameObject BackBtn;
	private GameObject Menu;


	//激光大作战
	private Button backBtn_Building;
	private AnimationController ani;
	private BuildingGameManager buildingGameManager;

	//核弹
	private GameObject mainMenu;
	private GameObject shopMenu;
	private GameObject EndGameUI;
	private GameObject BackMainmenuButton;
	private GameObject WinPanel;
	private GameObject LosePanel;

	//超能滚筒
	private GameObject ShopPanel;
	private GameObject OtherPanel;
	private GameObject Hand;
	private GameObject player;

	private GameObject addHeart;
	private GameObject Textcount;
	private int timenum;

	/// <summary>
	/// Runs before Start. It restores the 10-entry record array that the payment and comment
	/// callbacks write to by index, 0 and 6 for example.
	/// </summary>
	private void Awake()
	{
		buildingGameManager = this.GetComponent<BuildingGameManager>();
		//判断回购和充钱的记录数组是否存在，否则新建
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
		// On first run the player starts with 50 stars, which ShopManager loads as its money
		// value.
		if (!PlayerPrefs.HasKey("Star"))
		{
			PlayerPrefs.SetInt("Star", 50);
		}
		//动画正常播放
		Time.timeScale = 1;
		// When the flag is true, the two native visibility queries are skipped.
		// GlobalValue.VideoAppear and CommentAppear then keep whatever values they already had.
		if(!UnityEditor)
		{
			CallVideoAppeared();//调用查看跳转视频显示情况方法
			CallCommentAppeared();//调用查看游戏评论显示情况方法
		}
		
	}


    void Start()
    {
		// Only the scenes named below get their references cached. In any other scene these fields
		// stay null, and the GameExit branches that read them assume the matching scene set them
		// here.
		if (SceneManager.GetActiveScene().name == "Building_Level_1" || SceneManager.GetActiveScene().name == "Building_Level_2"
            || SceneManager.GetActiveScene().name == "Building_Level_3")
        {
			var tmpCanvas = GameObject.Find("UICanvas");

			// Transform.Find returns null when a path does not match the hierarchy, and the
			// .gameObject access on that null then throws.
			EndGameUI = tmpCanvas.transform.Find("AnimatedPanel/GameOver").gameObject;
			addHeart =tmpCanvas.transform.Find("GamePanel/AddHeart").gameObject;
			Textcount=tmpCanvas.transform.Find("GamePanel/Text").gameObject;
		}

		//阳光对战
		if(SceneManager.GetActiveScene().name=="BuildingMainMenu")
		{

			var tmpCanvas = GameObject.Find("Canvas");


			BackBtn = tmpCanvas.transform.Find("StartPanel/BackIslandImage/Image").gameObject;
			backBtn_Building=BackBtn.GetComponent<Button>();

			ani=this.GetComponent<AnimationController>();



		}

		//核弹防空
		if(SceneManager.GetActiveScene().name=="EVVETRAMainMenu")
		{
			mainMenu = GameObject.Find("MainCanvas");

			var tmpShop = GameObject.Find("rootShop").gameObject;
			shopMenu=tmpShop.transform.Find("CharacterSelectionUI").gameObject;
			BackMainmenuButton=mainMenu.transform.Find("BackBtn").gameObject;
		}



		//超级滚筒
		if(SceneManager.GetActiveScene().name=="RollingHotDogMainScene")
		{
			var tmpCanvas = GameObject.Find("Canvas");

			ShopPanel=tmpCanvas.transform.Find("ShopPanel").gameObject;
			OtherPanel=tmpCanvas.transform.Find("OtherPanel").gameObject;

			Hand=GameObject.Find("Hand");
			player=GameObject.Find("Sausage");

		}

		if (SceneManager.GetActiveScene().name == "LXZZ")
		{
			var tmpCanvas = GameObject.Find("Canvas1");

			EndGameUI = tmpCanvas.transform.Find("GameOver/GameEnd").gameObject;
			BackBtn=tmpCanvas.transform.Find("BackBtn").gameObject;
		}

		//超级飞镖
		if (SceneManager.GetActiveScene().name == "L1"
            || SceneManager.GetActiveScene().name == "L2"
            || SceneManager.GetActiveScene().name == "L3"
            || SceneManager.GetActiveScene().name == "L4"
            || SceneManager.GetActiveScene().name == "L5"
            || SceneManager.GetActiveScene().name == "L6")
        {
			var tmpCanvas = GameObject.Find("Canvas");

			BackMainmenuButton=tmpCanvas.transform.Find("Banner").gameObject;

		}

		if(SceneManager.GetActiveScene().name=="FirearmHero")
		{
			var tmpCanvas = GameObject.Find("GUIs").transform;

			mainMenu = tmpCanvas.transform.Find("MainMenuGUI").gameObject;
			EndGameUI = tmpCanvas.transform.Find("GameOverGUI").gameObject;
		}

	}
		





	/////////////////////////////////////////////////////////////////通用程序

	//event
	public void SharkPhone()//震动
	{
		//unity 调用安卓震动端口
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("show_Phone_Vibrator");
	}

	/// <summary>
	/// The marker must be set before SDKPay so that GetPayCallback knows which pack was bought. The
	/// CallPay variants differ only in this marker value (1 to 5, or 9).
	/// </summary>
	public void CallPay1(int index)//U商支付1
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num = 1;
		jo.Call ("SDKPay",index,order_num);
	}
	public void CallPay2(int index)//U商支付2
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num = 2;
		jo.Call ("SDKPay",index,order_num);
	}
	public void CallPay3(int index)//U商支付3
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num = 3;
		jo.Call ("SDKPay",index,order_num);
	}
	public void CallPay4(int index)//U商支付4
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num = 4;
		jo.Call ("SDKPay",index,order_num);
	}
	public void CallPay5(int index)//U商支付5
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num = 5;
		jo.Call ("SDKPay",index,order_num);
	}
	public void CallPay9(int index)//U商支付9
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num = 9;
		jo.Call ("SDKPay",index,order_num);
	}
	/// <summary>
	/// bool.Parse accepts only "true" or "false", ignoring case, and throws on anything else. On
	/// "false" the marker is left as it was. _Star temporarily holds the new coin total. For
	/// example, with 1200 coins and marker 3, the stored total becomes 6200.
	/// </summary>
	public void GetPayCallback(string str)//计费回调函数
	{
		bool b_result = bool.Parse (str);
		if (b_result == true)
		{
			if (order_num == 1)//500金币
			{
				_Star = PlayerPrefs.GetInt ("Coin", 0) + 500;
				PlayerPrefs.SetInt ("Coin", _Star);
				// Record index 0 is set for the 500-coin pack. That pack's Buy1 button is hidden,
				// which needs the Canvas shop path to exist in the current scene.
				GlobalValue.TheRecordNumber [0] = 1;//更新回租记录数组
				PlayerPrefsExtend.SetIntArray ("TheRecordNumber", GlobalValue.TheRecordNumber);
				GameObject.Find ("Canvas").transform.Find ("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
			}
			else if(order_num==2)//1000金币
			{
				_Star = PlayerPrefs.GetInt ("Coin", 0) + 1000;
				PlayerPrefs.SetInt ("Coin", _Star);
			}
			else if (order_num == 3)//5000金币
			{
				_Star = PlayerPrefs.GetInt ("Coin", 0) + 5000;
				PlayerPrefs.SetInt ("Coin", _Star);
			}
			else if (order_num == 4)//10000金币
			{
				_Star = PlayerPrefs.GetInt ("Coin", 0) + 10000;
				PlayerPrefs.SetInt ("Coin", _Star);
			}
			else if (order_num == 5)//20000金币
			{
				_Star = PlayerPrefs.GetInt ("Coin", 0) + 20000;
				PlayerPrefs.SetInt ("Coin", _Star);
			}

			// Marker 9, and any other value without a branch, grants nothing here but is still
			// reset.
			order_num = 99;//99表示没有操作
		}
	}


	public void CallInMenu()//看广告用的进入地图
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

		jo.Call ("in_Maps_Screen");
	}

	public void CallInGame()//看广告用的进入主页
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("in_Game_Screen");
	}

	/// <summary>
	/// The marker is kept in order_num1 so that GetVideoCallback can pick the reward once the video
	/// finishes.
	/// </summary>
	public void CallVideo(int num)//角色购买调用视频方法，num为标记值
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

		order_num1 = num ;
		jo.Call ("show_Inter_Video_Ad",order_num1);
	}

    /// <summary>
    /// This overload sends two IDs instead of a marker and leaves order_num1 untouched.
    /// </summary>
    public void CallVideoSuper(int _gameID, int _rewardID)//游戏ID和行为ID
    {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

		gameID = _gameID;
		rewardID = _rewardID;
		jo.Call ("show_Inter_Video_Ad", gameID, rewardID);
    }
   
	public void GetChangeScene()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_UI_Type");
    }

	/// <summary>
	/// Only a "true" result grants anything. Each case reaches into a singleton or scene object
	/// that belongs to one game, so it must be triggered from a scene where that object exists.
	/// </summary>
	public void GetVideoCallback(string str)//视频回调函数
	{
		bool b_result = bool.Parse (str);
		if (b_result == true)
		{
			switch(order_num1)
			{
			case 1://本关开始时随机给予敌人护盾
				break;
			case 2://多次重玩游戏给予继续游戏的机会
				BuildingGameManager.Instance.ContinueButtonForFree ();		
				break;
			case 3://复活道具商店免费使用
				// The UI refresh runs before the item is marked bought. Both it and the singletons
				// below must be present.
				_UpdateUI.Invoke ();
				ItemShop.Instance.ItemsList [ItemShop.Instance.selectedPanID].Bought = true;
				ItemShop.Instance.UpdateBuyButtons ();
				AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
				break;
			case 4://奖励滚筒金币
				// The rolling shop receives order_num3, not order_num1, so the caller sets
				// order_num3 before requesting the video.
				ShopManager_Rolling.instance.ShopItemVideo (order_num3);
				break;
			case 5://核弹免费领取500金币
				GlobalValue.Coin += 500;
				break;
			case 6://超级滚筒视屏解锁
				break;
			case 7://超级滚筒翻倍
				// A missing NumberTime key reads as 0, so the first reward stores 1.
				timenum = PlayerPrefs.GetInt("NumberTime") + 1;
				PlayerPrefs.SetInt("NumberTime", timenum);
                break;
            case 8://看视频购买商店的商品
                ShopHandler.instance.selectedItem.Buy2();
                break;
            case 9://奖励每颗果实30积分并翻倍
                ScoreHandler.instance.specialPoints += 30;
                break;
            case 10://复活个可控火柴人奖励
				break;
			case 11:
				// The current character index names both the GameObject and the PlayerPrefs key.
				// With CurrentChar 3, the object named "3" is unlocked and key "3" is set to 0.
				GameObject.Find (PlayerPrefs.GetInt ("CurrentChar").ToString()).GetComponent<PlayerLock>().isLock=false;//火柴人锁解锁
				PlayerPrefs.SetInt (PlayerPrefs.GetInt ("CurrentChar").ToString(), 0);
				break;
			//拼飞镖内容
			case 12:
				// Save flushes the unlock to disk before the character scroller refreshes.
				PlayerPrefs.SetInt (ce, 1);
				PlayerPrefs.Save ();
				DashyCube.CharacterScroller.Instance.UnlockCharacter2 ();
				break;
			case 13:
				DashyCube.CoinManager.Instance.AddCoins (50);
				break;
			case 14:
				StarController.Instance.AddStar (100);
				AudioManagerBuilding.Instance.PlayAudio (AudioManagerBuilding.Instance.BonusSound);
				_UpdateUI.Invoke ();
				break;
			case 15:
				BuildingGameManager.Instance.VideoAddHealth ();
				// addHeart and Textcount are cached only in the Building_Level scenes, so this
				// case relies on one of those scenes being active.
				addHeart.gameObject.SetActive (false);
				Textcount.gameObject.SetActive (true);
				break;
			case 16:
				RouletteUI.instance.StartSpinRoulette();
				break;
			case 17:
				var reward = SgLib.DailyRewardController.Instance.GetRandomReward();
				// Integer division rounds the reward down to a multiple of 5. For example, 37 / 5
				// = 7, and 7 * 5 = 35.
				var roundedReward = (reward / 5) * 5;
				RewardUIManager.instance.ShowRewardUI(roundedReward);
				break;

			default:
				break;
			}
			// Both markers are cleared only after a successful video. A failed result leaves them
			// set for the next callback.
			order_num3 = 99;
			order_num1 = 99;
		}

	}

	public void CallComment(int num)//角色购买调用评论方法，num为标记值
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		order_num2 = num;
		jo.Call ("show_Cm_Dialog",order_num2);
	}

	/// <summary>
	/// Handles order_num2: 1 adds 5000 coins, and 2 hides MainUI.Game5Lock and sets record index 6.
	/// Case 2 requires a MainUI component on this GameObject.
	/// </summary>
	public void GetCmCallback(string str)//打赏回调函数
	{
		bool b_result = bool.Parse (str);
		if (b_result == true)
		{
			if(order_num2 == 1)//给予5000+金币奖励
			{
				_Star = PlayerPrefs.GetInt ("Coin", 0) + 5000;
				PlayerPrefs.SetInt ("Coin", _Star);
			}
			else if(order_num2==2)//解锁难度3
			{
				gameObject.GetComponent<MainUI>().Game5Lock.SetActive(false);
				GlobalValue.TheRecordNumber[6] = 1;//更新回租记录数组
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
			}
			order_num2 = 99;
			// The native side is asked again whether the comment button should still be shown.
			CallCommentAppeared();//调用查看游戏评价显示情况方法
		}
	}
		
	public void CallVideoAppeared()//查看跳转视频显示情况方法
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("get_Show_Video_Button");
	}

	/// <summary>
	/// VideoButton reads the stored value on Start: 1 shows its shop video button, and any other
	/// value hides it.
	/// </summary>
	public void GetValueOfVideoCallback(string str)//跳转视频回调函数
	{
		int i_result = int.Parse (str);
		GlobalValue.VideoAppear = i_result;
	}

	public void CallCommentAppeared()//查看评论显示情况方法
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("get_Show_Cm_Button");
	}

	public void GetValueOfCommentCallback(string str)//评论回调函数
	{
		int i_result = int.Parse (str);
		GlobalValue.CommentAppear = i_result;
	}

	public void CallCdkey()//兑换码
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("show_Ex_Dialog");
	}

	/// <summary>
	/// IDs 1 to 10 each add 500 times the ID. For example, ID 4 adds 2000. int.Parse throws on
	/// non-numeric input.
	/// </summary>
	public void GetEx_ID(string str)//兑换码回调
	{
		int playerid = int.Parse (str);//"100" to 100
		_Coin = PlayerPrefs.GetInt ("Coin", 0);
		if (playerid == 1)//给予500+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 500;
		}
		else if(playerid==2)//给予1000+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 1000;
		}
		else if(playerid==3)//给予1500+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 1500;
		}
		else if(playerid==4)//给予2000+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 2000;
		}
		else if(playerid==5)//给予2500+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 2500;
		}
		else if(playerid==6)//给予3000+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 3000;
		}
		else if(playerid==7)//给予3500+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 3500;
		}
		else if(playerid==8)//给予4000+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 4000;
		}
		else if(playerid==9)//给予4500+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 4500;
		}
        else if(playerid==10)//给予5000+金币奖励
		{
			_Coin = PlayerPrefs.GetInt ("Coin", 0) + 5000;		
		}

        // For an ID outside 1 to 10, _Coin keeps the current total, so the write and the text
        // refresh leave the value unchanged. Both texts require MainUI on this GameObject.
        PlayerPrefs.SetInt("Coin", _Coin);
		gameObject.GetComponent<MainUI>().CoinShowText.text = _Coin.ToString ();
		gameObject.GetComponent<MainUI>().CoinPanText.text = _Coin.ToString ();
	}

	public void CallGetNoTest_BL()//检查是否享受“闯关免广告”优惠情况
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("get_NoTest_BL");
	}

	public void GetPercentCallback(string str)//“闯关免广告”回调
	{
		int i_result = int.Parse (str);
		GlobalValue.GetNoTest_BL = i_result;
	}

	public void CallBudan()//检测是否补单
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("check_Budan_Now");
	}

	/// <summary>
	/// A nonzero value is treated as an unfinished order and replayed through the payment callback.
	/// For example, 3 grants 5000 coins, and 1 also sets record 0 and hides Buy1.
	/// </summary>
	public void GetBudanCallback(string str)//检测是否补单回调
	{
		int i_result = int.Parse (str);
		if(i_result!=0)
		{
			order_num = i_result;
			GetPayCallback ("true");
		}
	}

	public void CallShowAdsLevel()//检测是否显示广告的关卡等级
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("get_Show_Ad_Level");
	}

	public void GetShowAdsLevel(string str)
	{
		int i_result = int.Parse (str);
		GlobalValue.GetShowAdsLevel = i_result;
	}

	public void CallShowAds()//通过公司sdk调用广告
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("show_Inter_Ad");
	}
		
	public void CallCheckAgain()
	{
	}

	public void CallShowToast(string message)//根据传入的字符串显示toast
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("showToast",message);
	}


	//所有退出按钮内容
	public void GameExit()
	{
		// The branches are checked in order and only the first match runs. Every branch except the
		// first depends on fields cached by Start in the same scene.
		if (SceneManager.GetActiveScene().name == "MainUI" || SceneManager.GetActiveScene().name == "MainUI2")
		{
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("gameExit");
		}
		//激光防空
		else if (SceneManager.GetActiveScene().name == "BuildingMainMenu" && !BackBtn.activeSelf)
		{
			// The tagged audio and service objects are destroyed before leaving, so they do not
			// carry over into the hub.
			Destroy(GameObject.FindGameObjectWithTag("BuildAudio"));
			Destroy(GameObject.FindGameObjectWithTag("BuildService"));
			CallUIType();
			// The branch uses GlobalValue.UITpyeAppear as it stands when this check runs. Any
			// value other than 1 or 2 loads no scene.
			if (GlobalValue.UITpyeAppear == 1)
			{
				SceneManager.LoadScene("MainUI");
			}
			else if (GlobalValue.UITpyeAppear == 2)
			{
				SceneManager.LoadScene("MainUI2");
			}
		}
		else if(SceneManager.GetActiveScene().name == "Building_Level_1"&&EndGameUI.activeSelf)
		{
			SceneManager.LoadScene("BuildingMainMenu");
		}
        else if (SceneManager.GetActiveScene().name == "Building_Level_2" && EndGameUI.activeSelf)
        {
            SceneManager.LoadScene("BuildingMainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "Building_Level_3" && EndGameUI.activeSelf)
        {
            SceneManager.LoadScene("BuildingMainMenu");
        }

        //核弹
        else if (SceneManager.GetActiveScene().name == "EVVETRAMainMenu" && BackMainmenuButton.activeSelf && mainMenu.activeSelf)
		{
			// The game leaves to the hub only while its main menu and back button are both
			// showing.
			if (GlobalValue.UITpyeAppear == 1)
			{
				SceneManager.LoadScene("MainUI");
			}
			else if (GlobalValue.UITpyeAppear == 2)
			{
				SceneManager.LoadScene("MainUI2");
			}
		}
		else if (SceneManager.GetActiveScene().name == "EVVETRAMainMenu" && !mainMenu.activeSelf)
		{
			// If the main menu is hidden, the back action returns from the shop instead of leaving
			// the game.
			mainMenu.SetActive (true);
			shopMenu.SetActive (false);
		}

		//拼飞镖
		else if(SceneManager.GetActiveScene().name == "LXZZ" && BackBtn.activeSelf)
		{
			if (GlobalValue.UITpyeAppear == 1)
			{
				SceneManager.LoadScene("MainUI");
			}
			else if (GlobalValue.UITpyeAppear == 2)
			{
				SceneManager.LoadScene("MainUI2");
			}
		}
		//超级飞镖
		else if (SceneManager.GetActiveScene().name == "SuperDogMainScene")
		{
			// The audio manager is destroyed before leaving, so it does not carry over into the
			// hub.
			Destroy(GameObject.Find("AudioManager"));
			if (GlobalValue.UITpyeAppear == 1)
			{
				SceneManager.LoadScene("MainUI");
			}
			else if (GlobalValue.UITpyeAppear == 2)
			{
				SceneManager.LoadScene("MainUI2");
			}
		}
		else if ((SceneManager.GetActiveScene().name == "L1"
            || SceneManager.GetActiveScene().name == "L2" 
            || SceneManager.GetActiveScene().name == "L3"
            || SceneManager.GetActiveScene().name == "L4" 
            || SceneManager.GetActiveScene().name == "L5"
            || SceneManager.GetActiveScene().name == "L6") && BackMainmenuButton.activeSelf)
        {
			// From any dart level with its banner shown, the back action returns to the dart main
			// scene, not the hub.
			Destroy(GameObject.Find("AudioManager"));
			SceneManager.LoadScene("SuperDogMainScene");
		}
		else if(SceneManager.GetActiveScene().name == "Paudium")
		{
			// LoadScene finishes at the end of the frame, so the Destroy still finds the audio
			// manager in the current scene.
			SceneManager.LoadScene("SuperDogMainScene");
			Destroy(GameObject.Find("AudioManager"));
		}

		//枪炮英雄
		else if(SceneManager.GetActiveScene().name=="FirearmHero"&& mainMenu.activeSelf&&!EndGameUI.activeSelf)
		{	
			// The back action leaves to the hub only from the main menu, and not while the
			// game-over screen is shown.
			if (GlobalValue.UITpyeAppear == 1)
			{
				SceneManager.LoadScene("MainUI");
			}
			else if (GlobalValue.UITpyeAppear == 2)
			{
				SceneManager.LoadScene("MainUI2");
			}

		}

		//超级滚筒
		else if(SceneManager.GetActiveScene().name=="RollingHotDogMainScene" && !ShopPanel.activeSelf)
		{
			// Unlike the other games, this branch always loads MainUI without checking the UI
			// type.
			Destroy(GameObject.Find("Sound Manger"));
			SceneManager.LoadScene("MainUI");
		}
		else if(SceneManager.GetActiveScene().name=="RollingHotDogMainScene" && ShopPanel.activeSelf)
		{
			// With the shop open, the back action closes it and restores the panel, hand and
			// player it hid.
			ShopPanel.SetActive(false);
			OtherPanel.SetActive(true);
			Hand.SetActive(true);
			player.SetActive(true);
		}
	}

	//----------------------------------------------------------------------------



	//member methed in Menu scene

	public void OpenMoreGame()//游戏集合回调
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("JD_MoreGame");
	}

	/// <summary>
	/// The result is stored by GetUIType in GlobalValue.UITpyeAppear, which selects MainUI (1) or
	/// MainUI2 (2) when exiting.
	/// </summary>
	public void CallUIType()//调用查看UI类型方法
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_UI_Type");
	}
	public void GetUIType(string str)//UI类型回调函数
	{
		int i_result = int.Parse(str);
		GlobalValue.UITpyeAppear = i_result;
	}

	//查看游戏说明（弹出窗口）
	public void OpenInfo()
	{
		// The panel must be a child named Information under the object called Canvas.
		var tmpCanvas = GameObject.Find("Canvas");

		GameObject infopanel=tmpCanvas.transform.Find("Information").gameObject;

		if(infopanel!=null)
		{
			infopanel.SetActive(true);
		}
	}


}
