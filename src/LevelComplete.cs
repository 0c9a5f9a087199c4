/*
 * Drives the level-complete panel. Awake finds its four buttons by name and wires them to home,
 * retry, next level and rewarded-video actions. Start marks the level completed in SausageControl,
 * so Boundaries no longer restarts the scene. Update fades the background image out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelComplete : MonoBehaviour {

    private SausageControl sausageControl;
    private InGame inGameScript;
    public Image bg;

    private GameObject cHome;
    private GameObject cRetry;
    private GameObject cNext;
    private GameObject videoReward;
    private Service service;
    float alpha;
    /// <summary>
    /// This is static, so it keeps its value across scene loads; Start reloads it from PlayerPrefs
    /// anyway.
    /// </summary>
    static int level;

    void Awake()
    {
        cHome = GameObject.Find("CHome");
        cRetry = GameObject.Find("CRetry");
        cNext = GameObject.Find("CNext");
        videoReward = GameObject.Find("VideoReward");

        cHome.GetComponent<Button>().onClick.AddListener(OnBackBtnClick);
        cRetry.GetComponent<Button>().onClick.AddListener(OnRetryBtnClick);
        cNext.GetComponent<Button>().onClick.AddListener(LoadingNextLevel);
        videoReward.GetComponent<Button>().onClick.AddListener(OnVideoRewardClick);
        service = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Service>();
    }


	// Use this for initialization
	void Start () {
        if (GlobalValue.VideoAppear==1)
        {
            videoReward.SetActive(true);
        }else
        {
            videoReward.SetActive(false);
        }
        sausageControl = FindObjectOfType<SausageControl>();
        inGameScript = FindObjectOfType<InGame>();
        sausageControl.levelCompleted = true;
        level = PlayerPrefs.GetInt("level", 0);

    }
	
	// Update is called once per frame
	void Update () {
        alpha = bg.color.a;
        // Alpha drops by 1.25 per second until it is 0.01 or below, so a fully opaque background
        // fades in about 0.8 seconds.
        if (alpha > 0.01)
        {
            alpha -= 1.25f * Time.deltaTime;
        }
        bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, alpha);
    }

    void LoadingNextLevel() {
            level++;
            PlayerPrefs.SetInt("level", level);
            // Scene names must parse as integers, and numbering wraps modulo 36, so the scene
            // after 35 is 0.
            string scene = ((int.Parse(SceneManager.GetActiveScene().name) + 1)%36).ToString();

            SceneManager.LoadScene(scene);
            PlayerPrefs.SetInt("lastlevel", int.Parse(scene));
    }

    public void OnBackBtnClick() {
        SceneManager.LoadScene("RollingHotDogMainScene");
        // XAudioManager survives scene loads, so its object has to be destroyed explicitly or it
        // would carry over into the loaded scene.
        Destroy(XAudioManager.Instance.gameObject);
    }

    public void OnRetryBtnClick() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void OnVideoRewardClick() {
        service.CallVideo(5);
    }
}
