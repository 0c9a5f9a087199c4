/*
 * Tracks the current level scene's score, shows it during play and at game over, and keeps a best
 * score for each scene in PlayerPrefs. The running score is split into two fields whose sum is the
 * real value. Both halves of the best score are saved under keys suffixed with the scene name, and
 * the building menu adds them back together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 
/// 分数管理器
/// 
/// </summary>
public class ScoreController : MonoBehaviour
{
    public static ScoreController Instance { get; private set; }

    public Text scoreTextInGame;
    public Text scoreTextInGameOver;
    public Text bestScoreText;

    public GameObject highScoreObject;
    public GameObject continueButton;
    public GameObject videoButton;

    private string currentSceneName;
    private int qar;

    [HideInInspector]
    public int qar_k;
    [HideInInspector]
    public int b_qar;
    [HideInInspector]
    public int b_qar_k;
    [HideInInspector]
    public int scoreValue;

    private bool showContinueButton;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Scene scene = SceneManager.GetActiveScene();
        currentSceneName = scene.name;

        showContinueButton = false;

        // Integer Random.Range excludes the upper bound, so qar falls in -100..-11 and the sum
        // starts at 0, e.g. qar -37 with qar_k 37.
        qar = Random.Range(-100, -10);

        qar_k = -qar;

        // Migrates an old single best_score key into the pair, with b_qar_k set to 0, and deletes
        // the old key; when neither key exists, both halves start at 0.
        if (!PlayerPrefs.HasKey("b_qar" + currentSceneName))
        {
            if (PlayerPrefs.HasKey("best_score" + currentSceneName))
            {
                b_qar = PlayerPrefs.GetInt("best_score" + currentSceneName);
                PlayerPrefs.SetInt("b_qar" + currentSceneName, b_qar);
                PlayerPrefs.SetInt("b_qar_k" + currentSceneName, 0);

                PlayerPrefs.DeleteKey("best_score" + currentSceneName);
            }
            else
            {
                PlayerPrefs.SetInt("b_qar" + currentSceneName, 0);
                PlayerPrefs.SetInt("b_qar_k" + currentSceneName, 0);
            }
        }
        
        b_qar = PlayerPrefs.GetInt("b_qar" + currentSceneName);
        b_qar_k = PlayerPrefs.GetInt("b_qar_k" + currentSceneName);

        scoreValue = qar + qar_k;
        UpdateScoreCount();
    }

    /// <summary>
    /// 
    /// 添加分数
    /// 
    /// </summary>
    /// <param name="value"></param>
    public void AddScore(int value)
    {
        qar += value;

        scoreValue = qar + qar_k;

        // With steps of 1 this fires at 10, 20, 30 and so on; larger steps can skip over a
        // multiple of 10.
        if (scoreValue % 10 == 0)
        {
            BuildingGameManager.Instance.IncreaseSpeed();
        }

        UpdateScoreCount();
    }

    /// <summary>
    /// 
    /// 更新分数计数
    /// 
    /// </summary>
    private void UpdateScoreCount()
    {
        scoreTextInGame.text = (qar + qar_k).ToString();
    }

    /// <summary>
    /// 
    /// 显示游戏结束时的分数
    /// 
    /// </summary>
    public void ShowScoreInGameOver()
    {
        scoreTextInGameOver.text = "得 分: " + (qar + qar_k).ToString();

        // 保存这个点得分
        PlayerPrefs.SetInt("LastScore" + currentSceneName, qar + qar_k);

        if (GlobalValue.VideoAppear == 1)
        {
            // The continue button appears only on the first game over while the video button is
            // hidden; later game overs hide it.
            if (!showContinueButton && !videoButton.activeSelf)
            {
                continueButton.SetActive(true);

                showContinueButton = true;
            }

            else
                continueButton.SetActive(false);
        }
        else
        {
            continueButton.SetActive(false);
        }

        UpdateBestScore();
    }

    /// <summary>
    /// 
    /// 更新最高分
    /// 
    /// </summary>
    private void UpdateBestScore()
    {
        // Compares sums, e.g. a saved best of -27 and 42 (15) is replaced by any run above 15, and
        // the current halves are saved as they stand.
        if (qar + qar_k > b_qar + b_qar_k)
        {
            b_qar = qar;
            b_qar_k = qar_k;

            PlayerPrefs.SetInt("b_qar" + currentSceneName, b_qar);
            PlayerPrefs.SetInt("b_qar_k" + currentSceneName, b_qar_k);

            highScoreObject.SetActive(true);
        }

        bestScoreText.text = "最高分: " + (b_qar + b_qar_k).ToString();
    }

}
