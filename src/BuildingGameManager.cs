/*
 * Runs one level of the conveyor smashing game: it loads the level background and the saved tool,
 * raises speed on request, and handles pause, game over and continues. A held heart absorbs a game
 * over; otherwise the game-over panel offers a continue paid with stars or a free one. Every
 * continue ends in Continue, which restores play and raises OnContinue. Time is only frozen or
 * restored through TimeController.ChangeTime with 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuildingGameManager : MonoBehaviour
{
    public enum ToolType {Axes,Hammers,Picks}
    public Service service;
    public static BuildingGameManager Instance{get;private set;}
    /// <summary>
    /// Raised at the end of Continue. Each enabled ItemController subscribes to it, so every item
    /// still on the belt destroys itself.
    /// </summary>
    public static System.Action OnContinue;

    public Material BackgroundMaterial;

    public TimeController TimeController;
    public SpawnController SpawnController;

    public GameObject[] CrackObjects;
    public GameObject HeartObject;

    public GameObject AddHeartBtn;
    public Text timetext;
    public GameObject spawn;
    public GameObject _EventSystem;

    public GameObject GamePanel;
    public GameObject GameOverPanel;

    public Animator CameraAnim;
    public Animator PanelsAnim;
    public Animator ToolAnim;

    public ParticleSystem HeartFX;
    public ParticleSystem StarFX;
    public ParticleSystem BombFX;
    public ParticleSystem ToolFX;

    public ToolType CurrentToolType;

    Texture _backgroundTexture;

    public int LevelNumber;

    /// <summary>
    /// Seconds shown before a free continue resumes spawning. It is static, so all managers share
    /// it, and it is reset to 3 when a free continue starts and when the countdown ends.
    /// </summary>
    private static int timerCount=3;
        
    public float ConveyorMoveSpeed;
    public bool HaveHeart;
    public bool isGameOver;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _backgroundTexture = Resources.Load<Texture>("BackgroundTextures/" + LevelNumber);

        // The path uses the zero-based level folder, the tool type and the saved choice for that
        // type. For example, level 2 with Hammers and a saved value of 3 gives
        // "Tools/1/Hammers/3".
        GameObject toolPrefab = Resources.Load<GameObject>("Tools/" + (LevelNumber - 1) + "/" + CurrentToolType.ToString() + "/" + PlayerPrefs.GetInt(CurrentToolType.ToString()));
        Instantiate(toolPrefab, ToolAnim.transform, false);
        
        BackgroundMaterial.mainTexture = _backgroundTexture;

        HaveHeart = false;
        isGameOver = false;
        
		service.CallVideoAppeared ();
		if (GlobalValue.VideoAppear == 1) {
			AddHeartBtn.SetActive (true);
		} else {
			AddHeartBtn.SetActive (false);
		}
	}

    /// <summary>
    /// Each call adds 0.1 to conveyor speed and takes 0.01 from the minimum spawn time, with no
    /// bound here. Ten calls add 1.0 and take 0.1.
    /// </summary>
    public void IncreaseSpeed()
    {
        ConveyorMoveSpeed += 0.1f;
        SpawnController.MinSpawnTime -= 0.01f;
    }

    public void TakeHeart(bool value)
    {
        HaveHeart = value;
        HeartObject.SetActive(value);
    }

    public void Pause()
    {
        GamePanel.SetActive(false);
        CameraAnim.SetTrigger("IsUp");
        PanelsAnim.SetTrigger("IsDown");
        TimeController.ChangeTime(0f);
    }

    public void GameOver()
    {
        
        isGameOver = true;
        CameraAnim.SetTrigger("Shake");

        // With a heart the loss is absorbed: play freezes, the heart animates, and Continue runs
        // after a delay of 1 and spends the heart.
        if (HaveHeart)
        {
            GamePanel.SetActive(false);
            TimeController.ChangeTime(0f);
            HeartObject.GetComponent<Animator>().SetTrigger("Activate");

            Invoker.InvokeDelayed(() => { Continue(); }, 1f);
        }
        else
        {
			service.CallShowAds ();
            ScoreController.Instance.ShowScoreInGameOver();
            StarController.Instance.ShowStarInGameOver();
            GamePanel.SetActive(false);
            GameOverPanel.SetActive(true);
            TimeController.ChangeTime(0f);

            Invoker.InvokeDelayed(() => { StartAnimGameOverPanel(); }, 0.5f);

        }
    }

    void Continue()
    {
        if(GameOverPanel.activeInHierarchy)
        {
            GameOverPanel.SetActive(false);
        }

        foreach (var crackObject in CrackObjects)
        {
            crackObject.SetActive(false);
        }

        GamePanel.SetActive(true);
        ToolAnim.enabled = true;
        TimeController.ChangeTime(1f);
        TakeHeart(false);
        isGameOver = false;
        // Items subscribed to OnContinue destroy themselves, which removes whatever was on the
        // belt when the run ended; with an empty belt nothing is subscribed.
        OnContinue?.Invoke();
    }

    void HeartContinue()
    {
        TimeController.ChangeTime(1f);
    }

    void StartAnimGameOverPanel()
    {
        CameraAnim.SetTrigger("IsUp");
        PanelsAnim.SetTrigger("IsDown");
       
    }

    public void ResumeButton()
    {
        CameraAnim.SetTrigger("IsDown");
        PanelsAnim.SetTrigger("IsUp");

        Invoker.InvokeDelayed(() => { Resume(); }, 1f);


    }

    public void ContinueButton()
    {
        // Paid continue: stars are deducted first, and play resumes after a delay of 1 while the
        // panels move back. With too few stars, only the star animation plays.
        if (StarController.Instance.IsEnoughMoney())
        {
            StarController.Instance.MinusStars();
            CameraAnim.SetTrigger("IsDown");
            PanelsAnim.SetTrigger("IsUp");

            Invoker.InvokeDelayed(() => { Continue(); }, 1f);
            AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
        }
        else
        {
            StarController.Instance.ShowStarAnim();
        }

    }

    /// <summary>
    /// Free continue: VideoAddHealth removes Stump objects and starts Time_Count with spawning and
    /// input switched off. Continue follows after 0.2, so time runs during the countdown.
    /// </summary>
    public void ContinueButtonForFree()
    {
		VideoAddHealth ();
        _EventSystem.gameObject.SetActive(false);
        spawn.gameObject.SetActive(false);
        CameraAnim.SetTrigger("IsDown");
        PanelsAnim.SetTrigger("IsUp");
       
        timerCount =3;
        timetext.gameObject.SetActive(true);
        timetext.text = timerCount.ToString();

        Invoker.InvokeDelayed(() => { Continue(); }, 0.2f);
        AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
    }

    void Resume()
    {

        GamePanel.SetActive(true);
        TimeController.ChangeTime(1f);


    }

    public void LoadSceneByName(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

	public void VideoAddHealth(){
		TakeHeart (true);
		TimeController.ChangeTime (0f);
		spawn.gameObject.SetActive (false);
		_EventSystem.gameObject.SetActive (false);
		GameObject[] stumps = GameObject.FindGameObjectsWithTag ("Stump");
		if (stumps != null) {
			for (int i = 0; i < stumps.Length; i++) {
				Destroy (stumps [i]);
			}
		}
		TimeController.ChangeTime (1f);
		// The first tick comes after 0.5, then one every 1. The text reads 2, 1 and 0 at 0.5, 1.5
		// and 2.5, and the tick at 3.5 hides it and restores spawning and input.
		InvokeRepeating ("Time_Count", 0.5f, 1f);
	}

	void Time_Count(){
		if (timerCount > 0){
			timerCount--;
			timetext.text = timerCount.ToString();
		}else{
			timetext.gameObject.SetActive (false);
			CancelInvoke();
			spawn.gameObject.SetActive(true);
			_EventSystem.gameObject.SetActive (true);
			timerCount = 3;
			timetext.text = timerCount.ToString ();
		}
	}


}
