using UnityEngine;
using UnityEngine.UI;
public class LastScore : MonoBehaviour
{
    Text scoreText;
    // Use this for initialization
    void Start()
    {
        scoreText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (SGlobal.GameOver)
        {
            scoreText.text = MoveShootedCharacter.currentHighDistance.ToString("F2") + "m";
        }
        else
        {
            scoreText.text = " ";
        }


    }
}
