using UnityEngine;
using UnityEngine.UI;
public class BestScoreScript : MonoBehaviour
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
        if (PlayerPrefs.GetFloat("BestScore", 0) > 0)
        {
            BestScore.text = "最高分:" + PlayerPrefs.GetFloat("BestScore", 0).ToString("F2") + "米";
        }
        else
        {
            BestScore.text = " ";
        }


    }
}
