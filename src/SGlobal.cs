/*
 * Holds static game state shared by the scene's scripts; Start clears GameOver.
 */
using UnityEngine;
using UnityEngine.UI;


public class SGlobal : MonoBehaviour {
	public static float Score = 0;
	public static bool GameOver;
	public static int PlaySessionCounterBeforeShowingAds;

	void Start () {

		GameOver = false;

	}



	void Update () {
		
	}
}
