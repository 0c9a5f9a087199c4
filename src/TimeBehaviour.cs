/*
 * Runs the round clock. Once isTime is set, a coroutine waits one scaled second, decrements the
 * static timer and restarts itself until the timer reaches 0. It then shows the win UI and pauses
 * the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeBehaviour : MonoBehaviour {

	Text TimeText;

	public static int timer = 0;
    public GameObject WinImage;

    public  GameObject TheWinner;

    public static bool isTime;

    // Use this for initialization
    void Start () {

        TimeText = GetComponent<Text>();
        // Reset on each scene load; KillEvent and Winner read this static.
        timer = 120;

    }

    IEnumerator time()
	{
        yield return new WaitForSeconds(1);
        if (timer > 0)
        {
			timer--;
			StartCoroutine("time");
        }
        else if (timer == 0)
        {
            WinImage.SetActive(true);
            TheWinner.SetActive(true);
            Time.timeScale = 0;
			FSGlobal.gamestart = false;
        }
	}

    // Update is called once per frame
    void Update () {

        if (Winner.isgameover)
            return;

        if (isTime)
        {
            StartCoroutine("time");
            isTime = false;
        }

        // For example, 75 seconds shows as 01 : 15.
        TimeText.text = Mathf.Floor(timer / 60).ToString("00") + " : " + (timer % 60).ToString("00");
             
    }
}
