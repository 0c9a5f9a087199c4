/*
 * Each frame shows SGlobal.Score with two decimals and a unit suffix while play runs and
 * tap-to-start has fired, otherwise blank text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextScript : MonoBehaviour {
	Text Score;

	public ScoreTextScript()
	{


		
	}

	void Start()
	{
		Score = GetComponent<Text>();
	}

	void Update () {

		if (!SGlobal.GameOver && TapTostart.affichscore) {
			Score.text =  ( SGlobal.Score).ToString("F2")+ "米";
		
		} else {

			Score.text =  string.Empty;

		}
	
	}
}
