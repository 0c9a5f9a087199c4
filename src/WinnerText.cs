/*
 * Each frame writes the result line from the saved Name, or from a fixed default: the first string
 * when the level's rival count equals the kill count, otherwise the second. gotomainmenu loads
 * the main scene and destroys the AudioManager object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinnerText : MonoBehaviour
{

    Text txt;
    // Start is called before the first frame update
    void Start()
    {
        txt = GetComponent<Text>();
    }


    public void gotomainmenu()
    {
        SceneManager.LoadScene("SuperDogMainScene");
        Destroy(GameObject.Find("AudioManager"));
    }

    // Update is called once per frame
    void Update()
    {
        if (WCameraFollow.PlayersAmount == Global_SuperDog.KillsNumber )
        {
            txt.text = "[" + PlayerPrefs.GetString("Name", "外星狗") + "] 赢了比赛 !";
        }
        else
        {
            txt.text = "[" + PlayerPrefs.GetString("Name", "外星狗") + "] 被淘汰了";
        }
    }
}
