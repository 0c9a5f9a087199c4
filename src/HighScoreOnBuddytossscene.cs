/*
 * Shows the stored best score to two decimals once the game is over, and blanks the text while
 * play runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class HighScoreOnBuddytossscene : MonoBehaviour
{
    Text BestScore;
    // Use this for initialization
    void Start()
    {
        BestScore = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (SGlobal.GameOver)
        {
            // A zero or missing best score leaves the text unchanged.
            if (PlayerPrefs.GetFloat("BestScore", 0) > 0)
            {
                BestScore.text = "最高分: " + PlayerPrefs.GetFloat("BestScore", 0).ToString("F2") + "m";
            }
        }
        else
        {
            BestScore.text = " ";
        }


    }
}
