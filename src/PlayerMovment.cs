/*
 * Runs one snake-style round in a Unity scene: a chain of body segments moves forward, each
 * segment trails the one ahead, and the player drags the head sideways. When the head is hit, it
 * is removed and the next segment becomes the head. Losing the last segment stops play.
 * FixedUpdate then offers one timed revive per run, or shows game over with coins, high score and
 * rank. Coins, unlocked skins, the selected skin and the revive flag in
 * GlobalValue.TheRecordNumber[4] are saved in PlayerPrefs and read back on Start, before any round
 * begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PlayerMovment : MonoBehaviour {


	public int beginsize;

	public GameObject bodayprefab;

	/// <summary>
	/// Ordered chain of segments; index 0 is the head. AddBodyPart reads the last entry, so the
	/// list must already hold at least the head before a round starts.
	/// </summary>
	public List <Transform> BodyPart = new List<Transform>();
	public float dis;
	public Transform curBodyPart;
	public Transform PrevBodypart;
	/// <summary>
	/// Distance used to scale how fast each trailing segment closes the gap in Move; a larger gap
	/// gives a larger step.
	/// </summary>
	public float mindistance = 0.25f;
	public float speed = 1;
	public float rotationspeed = 100;

	/// <summary>
	/// Base value for _Distance, which Move raises by _TimeCountSpeed / 240.
	/// </summary>
	public float _F;
	public GameObject _Text;

	public bool _isPlay;
	public bool _isStart;


	public GameObject _StartMainMenu;
	public GameObject _Relife;
	public GameObject _GameOver;

	public Text _ScoreText;

	public Text _ScoreTextOnOver;

	public Text _HighScoreTextOver;

	private int _Score;

	/// <summary>
	/// Grows by 0.2 per second of play and is capped at 40, so Move's speed rises from speed up to
	/// speed + 8.
	/// </summary>
	public float _TimeCountSpeed;


	private GameObject Canvas;
	private GameObject MainMenu;
	private GameObject GamePlay;

	private Service_HotDog service;
	void Start () {

		// The menus are looked up by name under "Canvas", so these objects must exist with exactly
		// these names.
		Canvas = GameObject.Find ("Canvas");

		MainMenu = Canvas.transform.Find ("MainMenu").gameObject;

		GamePlay = Canvas.transform.Find ("Gameplay").gameObject;

		_isStart = false;
		
		gameObject.transform.localPosition = new Vector3 (0, 1, 0);

		// The record array is loaded before _LoadData, because _LoadData resets and saves its
		// index 4.
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray ("TheRecordNumber", 0, 10);

		_LoadData ();

		// -1 marks "no revive countdown running"; Update only acts on other values.
		relifeTimer = -1;

		service = GameObject.Find ("Main Camera").GetComponent<Service_HotDog>();

		AudioController.instance.PlayBgm4 ();
	}
	Vector3 mousePosition;

	public bool _Touch;

	public float _Distance;

	public float _x;
	public float _z;
	private int _increseCount;
	private float _TimeCount = 0;

	public Vector3 screenPoint;
	public Vector3 offset;

	private bool _isClick;

	public void OnCommentBtnClick(){
		service.CallComment (1);
	}

	public void OnVideoBtnClick(){
		service.CallVideo (0, 1);
	}


	public void _StartGame(){


		_PlaythisSound (0);


		gameObject.transform.localPosition = new Vector3 (0f,-7.91f,0f);

		// The head already exists in BodyPart, so beginsize - 1 more segments give a chain of
		// beginsize.
		for (int i = 0; i < beginsize - 1; i++) {
			AddBodyPart ();
		
		}

		_Camera.GetComponent<CameraMove> ()._Ball = BodyPart [0].gameObject;


		_Text.transform.SetParent (BodyPart [0].gameObject.transform);

		_Text.transform.localPosition = new Vector3(0,0,1.8f);

		_StartMainMenu.SetActive (false);
		_Relife.SetActive (false);
		_GameOver.SetActive (false);

		BodyPart [0].GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		BodyPart [0].gameObject.SetActive (true);
		// The head shows its child sprite and hides its mesh.
		BodyPart [0].GetComponent<MeshRenderer> ().enabled = false;
		_Text.GetComponent<MeshRenderer> ().enabled = true;

		_isPlay = true;
		_isStart = true;

		_Score = 0;

		_ScoreText.text = _Score + "";

		_TimeCountSpeed = 0;
		_Distance = 0;

		_Camera.GetComponent<CameraMove>()._isStop = false;


	}

	public void _Continue(){

		// Segments are appended after whatever is left in the list. _Score is not reset, so a
		// revived run keeps its score.
		for (int i = 0; i < beginsize - 1; i++) {
			AddBodyPart ();

		}

		_Camera.GetComponent<CameraMove> ()._Ball = BodyPart [0].gameObject;


		_Text.transform.SetParent (BodyPart [0].gameObject.transform);

		_Text.transform.localPosition = new Vector3(0,0,1.8f);

		_StartMainMenu.SetActive (false);
		_Relife.SetActive (false);
		StopCoroutine ("showCountDown");
		AudioController.instance.StopTimerSound ();
		_GameOver.SetActive (false);

		BodyPart [0].gameObject.SetActive (true);
		BodyPart [0].GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = true;



		_Text.GetComponent<MeshRenderer> ().enabled = true;

		_isPlay = true;
		_isStart = true;



		_TimeCountSpeed = 0;

		_Distance = 0;

		_Camera.GetComponent<CameraMove>()._isStop = false;

	}


	public GameObject _Camera;

	void Update (){
		if (Input.GetKeyDown (KeyCode.Escape) && MainMenu.activeSelf) {
			Back ();
		}

		// Counts the revive window down. The label shows (int)(relifeTimer + 1), so 4.3 seconds
		// left shows 5. When the time drops below zero but is not the -1 sentinel, the revive flag
		// is cleared and game over is shown once, because relifeTimer is then set back to -1.
		if (relifeTimer >= 0) {
			relifeTimer -= Time.deltaTime;
			timeOutText.text = "" + (int)(relifeTimer + 1);
		} else {
			if (relifeTimer != -1) {
				relifeTimer = -1;
				GlobalValue.TheRecordNumber [4] = 0;
				PlayerPrefsExtend.SetIntArray ("TheRecordNumber", GlobalValue.TheRecordNumber);
				ShowGameOver ();
			}
		}
		
		// Runs every frame, so _Coin is reloaded from PlayerPrefs each frame. A coin change
		// survives only if it is saved to "Coin" first.
		_UpdateCoin ();
	}

	void FixedUpdate () {

		if (_isPlay) {
			_TimeCountSpeed += Time.deltaTime * 0.2f ;

			// Reached after 200 seconds of play (40 / 0.2).
			if (_TimeCountSpeed >= 40) {
				_TimeCountSpeed = 40;
			}

			if (BodyPart.Count > 0) {
				Move();
			} 

			if (Input.GetKey("q")){
				AddBodyPart();
			}


			// Applies a growth request from AddBodyPartByInt, adding at most one segment per
			// FixedUpdate call once at least 0.01 s has built up.
			if (_increseCount > 0) {
				_TimeCount += Time.smoothDeltaTime;
				if (_TimeCount >= 0.01f) {
					AddBodyPart ();
					_increseCount--;
					_TimeCount = 0;
				}
			}


		}else if(_isStart){
			if (GlobalValue.TheRecordNumber [4] == 0) {//如果这一局游戏没有复活过的话的情况下，再展示复活的UI
				if (_Relife.activeSelf == false && _GameOver.activeSelf == false)
                {
					ShowRelife ();
					GlobalValue.TheRecordNumber [4] = 1;
					PlayerPrefsExtend.SetIntArray ("TheRecordNumber", GlobalValue.TheRecordNumber);
				}
			} else {
				if (_Relife.activeSelf == false && _GameOver.activeSelf == false)
				{
					ShowGameOver ();
					GlobalValue.TheRecordNumber [4] = 0;

					PlayerPrefsExtend.SetIntArray ("TheRecordNumber", GlobalValue.TheRecordNumber);
				}
			}

		}
		
	}

	public void Move(){

		// Example: speed 1 and _TimeCountSpeed 20 give a move speed of 5 units per second.
		float _MoveSpeed = speed + _TimeCountSpeed / 5f;
		_Distance = _F + _TimeCountSpeed / 240;

		BodyPart [0].Translate (new Vector3 (0, 0, 1) * _MoveSpeed * Time.deltaTime, Space.Self);
		// Resetting the head's rotation keeps Translate moving straight along world forward.
		BodyPart [0].transform.rotation = Quaternion.identity;
	

		for (int i = 1; i < BodyPart.Count; i++) {

			curBodyPart = BodyPart [i];
			PrevBodypart = BodyPart [i - 1];

			dis = Vector3.Distance (PrevBodypart.position, curBodyPart.position);

			Vector3 newpos = PrevBodypart.position;

			// Followers keep the head's height and copy only the x and z of the segment ahead.
			newpos.y = BodyPart[0].position.y;

			// Example: deltaTime 0.02, gap 0.5, mindistance 0.25, speed 1 give T = 0.04. Lerp
			// clamps T to 0..1, so a large gap snaps the follower onto its target.
			float T = Time.deltaTime * dis / mindistance * _MoveSpeed;

			// Segments closer than the prefab's collider radius stay still, so followers do not
			// pile onto each other.
			if (dis >= bodayprefab.GetComponent<SphereCollider> ().radius) {
				curBodyPart.position = Vector3.Lerp (curBodyPart.position, newpos, T);
				curBodyPart.rotation = Quaternion.Lerp (curBodyPart.rotation, PrevBodypart.rotation, T);
			}

		}
			
		
		if (_Touch) {
			Vector3 curScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenSpace) + offset;
			// Only x follows the pointer. It moves 90% of the way each step, so the head tracks
			// the finger almost at once while forward motion is untouched.
			BodyPart [0].transform.position = Vector3.Lerp (BodyPart [0].transform.position, new Vector3 (curPosition.x, BodyPart [0].transform.position.y, BodyPart [0].transform.position.z), 0.9f);
		}
	}



	public void AddBodyPart(){

				// New segments spawn on top of the current tail and then drift back through Move.
				GameObject body  = Instantiate (bodayprefab, BodyPart [BodyPart.Count - 1].position, BodyPart [BodyPart.Count - 1].rotation);

				body.transform.SetParent (this.transform);

				BodyPart.Add (body.transform);

		_Text.GetComponent<TextMesh> ().text = BodyPart.Count + "";
		CheckPlayerSprite ();

			
	
	}

	/// <summary>
	/// Reassigns every sprite after the chain changes: head sprite and the only enabled collider at
	/// index 0, tail sprite at the last index, body sprite in between. With one segment, the head
	/// case wins.
	/// </summary>
	public void CheckPlayerSprite(){
		for (int i = 0; i < BodyPart.Count; i++) {

			if (i == 0) {
				BodyPart [i].GetChild (0).GetComponent<SpriteRenderer> ().sprite = _SelectedHeadSprite;
				BodyPart [i].GetComponent<SphereCollider> ().enabled = true;
			} else if (i == BodyPart.Count - 1) {
				BodyPart [i].GetChild (0).GetComponent<SpriteRenderer> ().sprite = _SelectedTailSprtie;
				BodyPart [i].GetComponent<SphereCollider> ().enabled = false;
			} else {
				BodyPart [i].GetChild (0).GetComponent<SpriteRenderer> ().sprite = _SelectedBodySprtie;
				BodyPart [i].GetComponent<SphereCollider> ().enabled = false;
			
			}
		}
	}

	/// <summary>
	/// Replaces any pending growth count rather than adding to it.
	/// </summary>
	public void AddBodyPartByInt(int i){
		_increseCount = i;
	}

	private GameObject _TempHead;
	public GameObject _Effect;

	public void _OnMouseDown(){
		if (!_Touch) {
			screenPoint = Camera.main.WorldToScreenPoint (BodyPart [0].transform.position);

			// The offset keeps the head where it was relative to the pointer, so grabbing
			// off-centre does not make it jump.
			offset = BodyPart [0].transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));

			_Touch = true;
		}
	}

	public void _OnMouseDrag(){
	}

	public void _MouseUp(){

		_Touch = false;
	}

	/// <summary>
	/// More than one segment: the head is destroyed with a 0.3 s effect, and the next segment
	/// becomes head, camera target and text parent. One segment: the score is still counted, but
	/// the head is hidden and _isPlay cleared, which hands control to FixedUpdate's revive or
	/// game-over branch.
	/// </summary>
	public void _RemoveFirstIndex(){
	
	
		if (BodyPart.Count > 1) {
			
			_TempHead = BodyPart [0].gameObject;
		GameObject	effect = Instantiate (_Effect, BodyPart [0].transform.position, _Effect.transform.rotation);

			Destroy (effect, 0.3f);
			BodyPart.RemoveAt (0);
		
			Destroy(_TempHead);
		


			_Camera.GetComponent<CameraMove>()._Ball = BodyPart [0].gameObject;

			BodyPart [0].transform.rotation = Quaternion.identity; 
		
			_Text.transform.SetParent (BodyPart [0].gameObject.transform);
		
			_Text.transform.localPosition = new Vector3(0,0,1.8f);
			_Text.GetComponent<TextMesh> ().text = BodyPart.Count + "";

			CheckPlayerSprite ();

			// Dropping any pending call before scheduling a new one means repeated hits restart
			// the 0.1 s delay instead of stacking calls.
			CancelInvoke ();
			Invoke ("_Move", 0.1f);

			_Score += 1;

			_ScoreText.text = _Score + "";


		}  else {

			
			_Score += 1;
			_ScoreText.text = _Score + "";
			showRelifeScore.text = _Score + "";
			_ScoreTextOnOver.text = _Score + "";
			_UpdateCoin ();

			BodyPart [0].gameObject.SetActive (false);
			BodyPart [0].GetChild (0).gameObject.GetComponent<SpriteRenderer> ().enabled = false;

			_isPlay = false;

			_Camera.GetComponent<CameraMove>()._isStop =true;

		}
		_PlaythisSound (0);
	}

	/// <summary>
	/// Clears the camera's stop flag, looking the camera up by name rather than through _Camera.
	/// </summary>
	void _Move(){
		GameObject.Find("Main Camera").GetComponent<CameraMove>()._isStop = false;
	}
	public Sprite[] _HeadTexture;
	public Sprite[] _TailTexture;
	public Sprite[] _BodyTexture;

	public Sprite _SelectedHeadSprite;

	public Sprite _SelectedBodySprtie;

	public Sprite _SelectedTailSprtie;


	public Image _StartMenuHeadImage;
	public Image[] _StartMenuBodyImage;
	public Image _StartMenuTailImage;

	/// <summary>
	/// _i indexes the head, body and tail sprite arrays and _SelectedBtm together, so all need an
	/// entry for it. The preview fills exactly three body images.
	/// </summary>
	public void _SelectedPicture(int _i){
		_SelectedHeadSprite = _HeadTexture [_i];
		_SelectedBodySprtie = _BodyTexture [_i];
		_SelectedTailSprtie = _TailTexture [_i];

		_StartMenuHeadImage.sprite = _SelectedHeadSprite;
		for (int j = 0; j < 3; ++j) {
		
			_StartMenuBodyImage [j].sprite = _SelectedBodySprtie;
		}
		_StartMenuTailImage.sprite = _SelectedTailSprtie;


		foreach (GameObject go in _SelectedBtm) {
			go.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "选择";
		
		}
		_SelectedBtm[_i].transform.GetChild(0).gameObject.GetComponent<Text> ().text = "已选择";
		_SelectedID = _i;

		PlayerPrefs.SetInt ("SelectedID", _SelectedID);
	}

	public int[] _PriceOnShop;
	public int[] _UnlockItem;
	public GameObject[] _BuyBtm;
	public GameObject[] _SelectedBtm;

	public int _SelectedID;

	public GameObject Shop;

	public int _BuyId;

	public GameObject _BuyPanel;

	public GameObject _NotMoreMoney;

	public int _Coin;

	public void OpenShop(){

		Shop.SetActive (true);
		if (GlobalValue.VideoAppear == 1) {
			ShopVideoBtn.SetActive (true);
		} else {
			ShopVideoBtn.SetActive (false);
		}
	}

	public GameObject ShopVideoBtn;

	public void ExitShop(){
		Shop.SetActive (false);
	}


	/// <summary>
	/// Enough coins buys at once through _ConfirmBuy. Otherwise only a toast is shown.
	/// </summary>
	public void _BuyThis(int i){
		_BuyId = i;
		if (_Coin >= _PriceOnShop [_BuyId]) {
			_ConfirmBuy ();
		} else {

			service.CallShowToast (("金币不足！"));

			

	
		}
		
	}

	/// <summary>
	/// Takes the price off, marks the skin unlocked, swaps its buy button for a select button and
	/// selects it. It then saves coins and the unlock array so the next _UpdateCoin reload keeps
	/// the purchase.
	/// </summary>
	public void _ConfirmBuy(){
	
		_Coin -= _PriceOnShop [_BuyId];
		_BuyPanel.SetActive (false);

		_UnlockItem [_BuyId] = 1;

		_BuyBtm [_BuyId].SetActive (false);

		_SelectedBtm[_BuyId].SetActive(true);

		_SelectedPicture (_BuyId);
		PlayerPrefs.SetInt ("Coin", _Coin);

		PlayerPrefsExtend.SetIntArray ("_UnlockSave", _UnlockItem);





		_PlaythisSound (2);

		_UpdateCoin ();
	}

	public Text[] _CoinText;

	/// <summary>
	/// The labels show GlobalValue.Coin, while _Coin is refreshed from the saved "Coin" key.
	/// </summary>
	public void _UpdateCoin(){

		_Coin = PlayerPrefs.GetInt ("Coin", 0);

		foreach (Text _t in _CoinText) {
			_t.text = "金币 : " + GlobalValue.Coin;
		}
	}

	public void _LoadData(){

		_UnlockItem = PlayerPrefsExtend.GetIntArray ("_UnlockSave",0,6);

		// The first skin is forced unlocked whatever was saved.
		_UnlockItem [0] = 1;   //一开始第一个皮肤就解锁

		GlobalValue.TheRecordNumber [4] = 0;
		PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

		_Coin = PlayerPrefs.GetInt ("Coin", 0);

		// _BuyBtm and _SelectedBtm need at least as many entries as the loaded unlock array.
		for (int i = 0; i < _UnlockItem.Length; i++) {

			if (_UnlockItem [i] == 0) {
				_BuyBtm [i].SetActive (true);
				_SelectedBtm [i].SetActive (false);
			} else {
				_BuyBtm [i].SetActive (false);
				_SelectedBtm [i].SetActive (true);
			}
		}

		_SelectedID = PlayerPrefs.GetInt ("SelectedID", 0);

		_SelectedPicture (_SelectedID);


		_UpdateCoin ();

	}

	public void _PlaythisSound(int i){

		AudioController audioController = GameObject.Find ("AudioController").GetComponent<AudioController>();

		audioController.GetComponent<AudioSource>().PlayOneShot (audioController._Sound[i]);

	}

	public void Back(){
		
		SceneManager.LoadScene ("Main");
	}

	public void BackToMap(){

		SceneManager.LoadScene ("Snake");
	}

	/// <summary>
	/// Opens the revive panel with a 5 second window that Update counts down. The button sprite
	/// picks index 1 when video is offered and index 0 otherwise.
	/// </summary>
	private void ShowRelife(){

		Time.timeScale = 1;

		_Relife.SetActive (true);
		StartCoroutine ("showCountDown");
		if (GlobalValue.VideoAppear == 1) {
			RelifeBtn.gameObject.GetComponent<Image> ().sprite = relifeBtnSprite [1]; 
		} else {
			RelifeBtn.gameObject.GetComponent<Image> ().sprite = relifeBtnSprite [0]; 
		}
		relifeTimer = 5;
		showRelifeHighScore.text = "历史最高分 : " + PlayerPrefs.GetInt ("_HighScore", 0);
		showRelifeCoin.text = GlobalValue.Coin.ToString ();

		GlobalValue.TheRecordNumber [1] = 1;
		PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

	}
	public Button RelifeBtn;
	public Sprite[] relifeBtnSprite;

	public Button RelifeVideoBtn;
	public Button RelifeRateBtn;
	public Text showRelifeCoin;
	public Text showRelifeScore;
	public Text showRelifeHighScore;
	public Text timeOutText;
	public float relifeTimer;


	public Image adTimerImage;


	/// <summary>
	/// With video enabled, the revive goes through the service call. Otherwise it costs 200 coins,
	/// saves the new total, and sets relifeTimer to -1 so Update does not end the run.
	/// </summary>
	public void SpendCoinOrWatchAdToContinue(){
		if (GlobalValue.VideoAppear == 1) {
			
			service.CallVideo (3, 1); 
				
		} else {
			if (_Coin >= 200) {
				_Coin -= 200;
				PlayerPrefs.SetInt ("Coin", _Coin);
				_Continue ();
				relifeTimer = -1;
				
			} else {

				service.CallShowToast (("金币不足!"));


				
			}
		}
	}

	public IEnumerator showCountDown(){
		
		AudioController.instance.PlayTimerSound ();
		// About 100 steps of 0.036 s drain the ring in roughly 3.6 seconds. That is separate from
		// the 5 second relifeTimer that ends the revive window.
		for (float i = 1; i > 0; i -= 0.01f) {
			adTimerImage.fillAmount = i;
			yield return new WaitForSeconds (0.036f);
		}
		AudioController.instance.StopTimerSound ();
	}
	public Button VideoBtn;
	public Button CommentBtn;

	public void ShowGameOver(){


		_GameOver.SetActive (true);
		if (_Relife.activeSelf) {
			_Relife.SetActive (false);
		}

		ShowBeyond ();

		 
		int _Result = 0;



		// Scores up to 5 earn nothing. A score of 12 earns 12 coins.
		if (_Score <= 5) {
			_Result = 0;
			_Coin += _Result;
		} else {
			_Result = _Score;
			_Coin += _Result;
		}


		_HighScoreTextOver.text = "历史最高分 : " + PlayerPrefs.GetInt ("_HighScore", 0);
		_GetCoin.text = "获得金币 : " + _Result;
		// Saved before _UpdateCoin, which reloads _Coin from this key.
		PlayerPrefs.SetInt ("Coin", _Coin);

		_UpdateCoin ();

		if (GlobalValue.VideoAppear == 1) {
			VideoBtn.gameObject.SetActive (true);
		}else{
			VideoBtn.gameObject.SetActive (false);
		}


		if (GlobalValue.CommentAppear == 1) {
			CommentBtn.gameObject.SetActive (true);
		}else{
			CommentBtn.gameObject.SetActive (false);
		}


		// The high score label above is filled before this update, so it shows the previous best.
		if(_Score > PlayerPrefs.GetInt ("_HighScore", 0)){
			PlayerPrefs.SetInt ("_HighScore", _Score);
		}

		if(!Service_HotDog.UnityEditor)
        			service.CallShowAds();


	}

	public Text _GetCoin;
	/// <summary>
	/// Band edges for ShowBeyond: scores in (scoredPeriod[i], scoredPeriod[i+1]] map linearly from
	/// periodBasedScore[i].
	/// </summary>
	private float[] periodBasedScore = new float[]{0, 72, 80, 90, 99.2f};
	private float[] periodUpLimit = new float[]{0, 0.72f, 0.8f, 0.9f, 0.95f};
	private float[] scoredPeriod = new float[]{0, 100, 200, 500, 1000};

	public Text RankText;
	public float RankPercent;


	private void ShowBeyond()
	{

		// Example: score 150 falls in (100, 200], so k = (0.8 - 0.72) * 100 / 100 = 0.08 and the
		// rank is 72 + 50 * 0.08 = 76. Score 50 gives 50 * 0.72 = 36. Above 1000 the rank is 99.2.
		// Zero gives 0.
		for (int i = 0; i < 4; i++) {

			if (_Score == 0) {
				RankPercent = 0;
			} else if (_Score > scoredPeriod [i] && _Score <= scoredPeriod [i + 1]) {

				float k = (periodUpLimit [i + 1] - periodUpLimit [i]) * 100 / (scoredPeriod [i + 1] - scoredPeriod [i]);
				RankPercent = periodBasedScore [i] + (_Score - scoredPeriod [i]) * k;
			}else if(_Score > scoredPeriod[4]){
				RankPercent = 99.2f;
			}
		}




		RankText.text = "超越了全国" + Math.Round(RankPercent,1) + "% 的玩家";


	}



}
