/*
 * Drives the hub screen: it shows the saved coins and opens each mini-game scene, and every frame
 * it mirrors GlobalValue flags onto the coin button and a game lock. Most game buttons call the
 * Service hooks before loading their scene. The dog game is replaced by a Service comment call
 * until its record slot is set.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
public class MainUI : MonoBehaviour {
	private Service service;

	public GameObject CoinPanBtn;
	public Text CoinShowText;
	public Text CoinPanText;
	public GameObject Game5Lock;
	private int _Coin;

	void Start(){

		// Ten record slots load with a default of 0. Slot 6 decides whether the dog game is
		// locked.
		GlobalValue.TheRecordNumber=PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
		// Needs a GameObject named "Main Camera" that carries a Service component in this scene.
		service = GameObject.Find ("Main Camera").GetComponent<Service>();
		_Coin = PlayerPrefs.GetInt ("Coin",0);
		CoinShowText.text =_Coin.ToString();
		CoinPanText.text = CoinShowText.text;
		if (!Service.UnityEditor) {
			service.CallCheckAgain ();
		}

	}

	public void BuildingClickDown(){
		service.CallUIType ();
		service.CallVideoAppeared ();
		service.CallCommentAppeared ();
		SceneManager.LoadScene ("BuildingMainMenu");
	}


	public void RollingHotDogClick(){
		service.CallVideoAppeared ();
		service.CallCommentAppeared ();
		SceneManager.LoadScene ("RollingHotDogMainScene");
	}

	public void LXZZClickDown(){
		service.CallVideoAppeared ();
		service.CallCommentAppeared ();
		SceneManager.LoadScene ("LXZZ");
	}
	//武器英雄
	public void FirarmHeroClick(){
		service.CallVideoAppeared ();
		service.CallCommentAppeared ();
		SceneManager.LoadScene ("FirearmHero");
	}
	//跑酷狗
	public void SuperGogClickDown(){
		if (GlobalValue.CommentAppear == 1) {
			if (GlobalValue.TheRecordNumber [6] == 0) {
				service.CallComment (2);
			} else {
				SceneManager.LoadScene ("SuperDogMainScene");
			}
		} else {
			SceneManager.LoadScene ("SuperDogMainScene");
		}

	}
	//2048方块
	public void SquareSprint(){
		service.CallVideoAppeared ();
		service.CallCommentAppeared ();
		SceneManager.LoadScene ("EVVETRAMainMenu");
	}

	public void Cdkey(){
		service.CallCdkey();
	}
		
	void Update(){
		// The coin button is shown for 1 and hidden for 0, and any other value leaves it as it is.
		if (GlobalValue.VideoAppear == 1) {
			CoinPanBtn.SetActive (true);
		} else if (GlobalValue.VideoAppear == 0) {
			CoinPanBtn.SetActive (false);
		}


		if (GlobalValue.CommentAppear == 1) {
			if (GlobalValue.TheRecordNumber [6] == 0) {
				Game5Lock.SetActive (true);
			} else {
				Game5Lock.SetActive (false);
			}
		} else {
			Game5Lock.SetActive (false);
		}

	}

}
