/*
 * Starts the round from the title screen. StartGame acts only on its first call: it clears the
 * game-over flag, tells TimeBehaviour to begin its countdown, and enables the joystick and the AI
 * manager. It also saves the shown name to PlayerPrefs and hides the start UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TapToStart : MonoBehaviour {

	public GameObject mjoystick;
    public GameObject logo;
	public GameObject timer;
	public GameObject elimination;
    public GameObject first;
    public GameObject second;
    public GameObject third;
    bool done;

    public GameObject videoreward;

    public Text inputname;
    public GameObject inputFiled;
    string playername;

    public GameObject back;

    public AiManager aimanager;
    private void Start()
    {
        inputname.text = PlayerPrefs.GetString("FSName", "小天才");
    }

    private void Update()
    {
        // An emptied name shows the saved one again; a typed name stays, and StartGame saves it.
        if (inputname.text == string.Empty)
        {
            inputname.text=PlayerPrefs.GetString("FSName", "小天才");
        }
    }

    public void StartGame()
	{
        if (!done)
        {
            done = true;
            Winner.isgameover = false;
            // TimeBehaviour.Update reads this flag and starts its one-second coroutine once.
            TimeBehaviour.isTime = true;
            mjoystick.SetActive (true);
			back.SetActive (false);
            playername = inputname.text;
            aimanager.enabled = true;
            // The coroutine runs up to its first yield immediately, so gamestart and the HUD
            // objects are switched on before this object is deactivated; it runs on the AI
            // manager, which stays active, so it goes on to destroy the logo.
            aimanager.StartCoroutine (StartRound ());
			gameObject.SetActive (false);
            videoreward.SetActive(false);
            inputFiled.gameObject.SetActive(false);

            PlayerPrefs.SetString("FSName", playername);
            PlayerPrefs.SetInt("WeHaveTheName", 1);
        }
	}

	IEnumerator StartRound()
	{
		FSGlobal.gamestart = true;
		timer.SetActive (true);
		elimination.SetActive (true);
        first.SetActive(true);
        second.SetActive(true);
        third.SetActive(true);

        gameObject.GetComponent<SpriteRenderer> ().DOFade (0, 1);
        logo.transform.DOLocalMoveX(10, 1);

        yield return new WaitForSecondsRealtime(1f);

        Destroy(logo.gameObject);
     }
}
