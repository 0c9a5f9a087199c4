/*
 * Drives the in-game HUD and level progress, storing level state in PlayerPrefs under
 * "CurrentLevel", "Next" and "Jumps". The level sets how many jumps it needs, and currentJumptemp
 * is the countdown that PlayerScript lowers and Update redraws every frame. PlayerScript calls
 * NextLevel when the target is met and gameover on a hit. Restart and Home clear the saved keys
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{

    public GameObject LevelFail;
    public GameObject Hud;
    public Text JumpTaken;
    public Text Jumptaken1;
    public int jumpCount;
    public int CurrentJumpToTake;
    public Text JumpRemailing;
    public int currentJumptemp;

    public Service_SuperDog service;

    public GameObject videoReward;

    public Text StageText1;
    public Text stagetext2;
    void OnEnable()
    {
        // A positive "Next" flag is used up and advances the level by one. A value of zero resets
        // the level to 0, so a fresh scene load starts at the first level.
        if (PlayerPrefs.GetInt("Next") > 0)
        {
            PlayerPrefs.SetInt("Next", 0);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
            Debug.Log(PlayerPrefs.GetInt("CurrentLevel") + "no");
        }
        else if (PlayerPrefs.GetInt("Next") == 0)
        {
            PlayerPrefs.SetInt("CurrentLevel", 0);
            PlayerPrefs.SetInt("Next", 0);
        }
    }

    void Start()
    {
        Hud.SetActive(true);
        LevelFail.SetActive(false);
        
        // The level shown is CurrentLevel + 1. Levels 1–2 need 2 jumps, 3–5 need 3, 6–9 need 4,
        // and 10 and up need 5; for example, CurrentLevel 4 is level 5 and needs 3.
        if (PlayerPrefs.GetInt("CurrentLevel")+ 1 <= 2)
        {
            CurrentJumpToTake = 2;
        }

        else if (PlayerPrefs.GetInt("CurrentLevel") + 1 <= 5)
        {
            CurrentJumpToTake = 3;
        }
        else if (PlayerPrefs.GetInt("CurrentLevel") + 1 <= 9)
        {
            CurrentJumpToTake = 4;
        }
        else if (PlayerPrefs.GetInt("CurrentLevel") + 1 >= 10)
        {
            CurrentJumpToTake = 5;
        }
        currentJumptemp = CurrentJumpToTake;
        JumpRemailing.text = currentJumptemp.ToString();

        // The rewarded-video button is shown only when GlobalValue.VideoAppear is exactly 1.
        if (GlobalValue.VideoAppear == 1)
        {
            videoReward.SetActive(true);
        }
        else
        {
            videoReward.SetActive(false);
        }
    }

    void SetUiForNextLevel()
    {
        JumpRemailing.text = currentJumptemp.ToString();

        
    }

    // Update is called once per frame
    void Update()
    {
        // The labels are rebuilt every frame from PlayerPrefs, so any change to "Jumps" or
        // "CurrentLevel" appears on screen without a direct call.
        string jumps = "" + PlayerPrefs.GetInt("Jumps");
        JumpTaken.text = jumps;
        
        Jumptaken1.text = jumps;
        string stage = "关卡 " + (PlayerPrefs.GetInt("CurrentLevel") + 1);
        stagetext2.text = stage; StageText1.text = stage;

        JumpRemailing.text = currentJumptemp.ToString();
    }

    public void gameover()
    {
        Hud.SetActive(false);
        LevelFail.SetActive(true);
        service.CallShowAds();
    }

    public void NextLevel()
    {

        GameManager._gameManager.NextPlatform();
        // The flag is set and read back at once, so here CurrentLevel always advances by one and
        // "Next" ends at 0.
        PlayerPrefs.SetInt("Next", 1);
        if (PlayerPrefs.GetInt("Next") > 0)
        {
            PlayerPrefs.SetInt("Next", 0);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        }
        else if (PlayerPrefs.GetInt("Next") == 0)
        {
            PlayerPrefs.SetInt("CurrentLevel", 0);
            PlayerPrefs.SetInt("Next", 0);
        }


        // The jump count is reset before the new target is set, so the next landing in
        // PlayerScript is measured against the new level.
        GameManager._gameManager.currnetHumpcoint = 0;
        if (PlayerPrefs.GetInt("CurrentLevel") + 1 <= 2)
        {
            CurrentJumpToTake = 2;
        }

        else if (PlayerPrefs.GetInt("CurrentLevel") + 1 <= 5)
        {
            CurrentJumpToTake = 3;
        }
        else if (PlayerPrefs.GetInt("CurrentLevel") + 1 <= 9)
        {
            CurrentJumpToTake = 4;
        }
        else if (PlayerPrefs.GetInt("CurrentLevel") + 1 >= 10)
        {
            CurrentJumpToTake = 5;
        }
        currentJumptemp = CurrentJumpToTake;
            SetUiForNextLevel();
    }
    public void Restart()
    {
        // All three keys are cleared before the reload, so OnEnable sees "Next" at 0 and the run
        // restarts at level 1 with a jump total of zero.
        PlayerPrefs.SetInt("Jumps", 0);
        PlayerPrefs.SetInt("CurrentLevel", 0);
        PlayerPrefs.SetInt("Next", 0);
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        AudioManager._instance.PlaySound("BG");
    }

    private void OnDestroy()
    {
        
    }

    public void Home()
    {
        PlayerPrefs.SetInt("Jumps", 0);
        PlayerPrefs.SetInt("CurrentLevel", 0);
        PlayerPrefs.SetInt("Next", 0);
        SceneManager.LoadScene("donggan");
    }

    public void OnVideoRewardBtnClick()
    {
        service.CallVideo(0, 1);
    }
}
