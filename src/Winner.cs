/*
 * Ends the round once, either when time runs out or when KillEvent flags the Player's elimination.
 * It fills the ranking, requests an ad, resets NumberTime and pauses the game. isW chooses whether
 * this instance shows the rank panel or the out text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Winner : MonoBehaviour {

    Text thewinner;

    public static bool isgameover = false;
    bool done;
    public Service service;


    public bool isW;
    public GameObject rank;
    public GameObject outtext;

    public Text[] paiming;
    public Text[] taotai;

    public InputField input;

    bool isupdatetext;
	// Use this for initialization
	void Start () {

        if (isW)
        {
            rank.SetActive(true);
            outtext.SetActive(false);
        }
        else
        {
            rank.SetActive(false);
            outtext.SetActive(true);
        }

    }

    void Update()
    {
        // done guards only the timeout case; the elimination case runs once because
        // KillEvent.isend is cleared below.
        if ((FSGlobal.gamestart == false && TimeBehaviour.timer == 0 && done == false)|| KillEvent.isend == true)
        {
            done = true;
            if (!isupdatetext)
                GameOver();
            KillEvent.isend = false;


            service.CallShowAds();

            PlayerPrefs.SetInt("NumberTime", 0);
            isgameover = true;
            Time.timeScale = 0f;
        }
    }

    public  void GameOver()
    {
        if(isW)
        {
            // Entries are read from the end of OurPlayers, so with 10 entries paiming[0] shows
            // index 9 and paiming[2] shows index 7. OurPlayers must be at least as long as
            // paiming, and taotai must be no shorter than paiming.
            for(int i = 0; i < paiming.Length;i++)
            {
                if (Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - (i+1)] != null)
                {
                    paiming[i].text = Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - (i+1)].transform.Find("NameHolder").GetComponent<FSNamePostion>().name;
                    taotai[i].text = Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - (i + 1)].GetComponent<ControlScript>().NextSlot.ToString();
                }
                else
                {
                    // A null entry gets a fixed label and an empty count.
                    paiming[i].text ="已 淘 汰";
                    taotai[i].text = string.Empty;
                }
            }
        }
        isupdatetext = true;
    }
}
