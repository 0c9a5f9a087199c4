/*
 * Each frame shows SGlobal.Score with two decimals and a unit suffix while play runs and
 * tap-to-start has fired, otherwise blank text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextScript : MonoBehaviour {
	Text scoreText;

	public ScoreTextScript()
	{


		
	}

	void Start()
	{
		scoreText = GetComponent<Text>();
	}

	void Update () {

		if (!SGlobal.GameOver && TapTostart.affichscore) {
			scoreText.text =  ( SGlobal.Score).ToString("F2")+ "米";
		
		} else {

			scoreText.text =  string.Empty;

		}
	
	}
}
