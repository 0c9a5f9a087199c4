/*
 * Drives the building menu scene. On start it fills the per-level score labels and the Star count
 * from PlayerPrefs and finds two tagged objects. It also offers handlers that hide the menu
 * buttons and return to a main UI scene. Each level's best score is rebuilt from the two saved
 * halves that ScoreController writes under the scene name, so both keys must stay in step. The
 * tagged objects found in Start are destroyed only when leaving through BackToMainUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 
/// 建设菜单控制器
/// 
/// </summary>
public class BuildingMenuController : MonoBehaviour
{
    // ---------------------【服务器】-------------------
    public Service service;

    // 按钮
    public GameObject[] Buttons;

    // 服务
    private GameObject buildAudio;
    private GameObject buildService;

    // 最后一次分数工具(斧头)
    public Text LastScoreAxe;

    // 最好成绩工具(斧头)
    public Text BestScoreAxe;

    // 最后一次分数工具(锤)
    public Text LastScoreHummer;

    // 最好成绩工具(锤)
    public Text BestScoreHummer;

    // 最后一次分数工具(铲)
    public Text LastScorePick;

    // 最好成绩工具(铲)
    public Text BestScorePick;

    // Star文本
    public Text StarText;


    void Start()
    {
        // Resets the time scale to normal speed on entering the menu.
        Time.timeScale = 1;

        // 最后一次分数工具(斧头)
        // 最好成绩工具(斧头)
        UpdateScoreValues(LastScoreAxe, BestScoreAxe, 1);
        // 最后一次分数工具(锤)
        // 最好成绩工具(锤)
        UpdateScoreValues(LastScoreHummer, BestScoreHummer, 2);
        // 最后一次分数工具(铲)
        // 最好成绩工具(铲)
        UpdateScoreValues(LastScorePick, BestScorePick, 3);

        // Reads the same "Star" key that GlobalValue.Star wraps; an unset key shows 0.
        StarText.text = PlayerPrefs.GetInt("Star") + " ";

        buildAudio = GameObject.FindGameObjectWithTag("BuildAudio");
        buildService = GameObject.FindGameObjectWithTag("BuildService");
    }

    /// <summary>
    /// Best score is the sum of the level's b_qar and b_qar_k keys, e.g. -27 and 42 give 15;
    /// missing keys read as 0.
    /// </summary>
    private void UpdateScoreValues(Text lastText, Text bestText, int levelId)
    {
        int totalScore = PlayerPrefs.GetInt("b_qarBuilding_Level_" + levelId) + PlayerPrefs.GetInt("b_qar_kBuilding_Level_" + levelId);
        bestText.text = totalScore.ToString();
        lastText.text = PlayerPrefs.GetInt("LastScoreBuilding_Level_" + levelId).ToString();
    }

    /// <summary>
    /// 
    /// 最后一次滑动
    /// 
    /// </summary>
    public void LastSlide(bool isActive)
    {
        // Starts at 1, so with fewer than two buttons nothing is toggled; otherwise every button,
        // index 0 included, is set to the opposite of isActive.
        for (int i = 1; i < Buttons.Length; i++)
        {
            Buttons[0].SetActive(!isActive);
            Buttons[i].SetActive(!isActive);
        }
    }

    /// <summary>
    /// 
    /// 回到主UI
    /// 
    /// </summary>
    public void BackToMainUI()
    {
        Destroy(buildAudio);
        Destroy(buildService);

        // 调用Android的UI类型
        service.CallUIType();

        // 主界面1
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("MainUI");
        }
        // 主界面2
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("MainUI2");
        }
    }

}
