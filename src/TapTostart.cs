/*
 * Blinks the tap-to-start sprite on a two-second loop until it is clicked. The click turns on
 * score display, slides every Tuto-tagged object to local x -20 and fades this sprite out. One
 * second later it destroys the tutorial objects and this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;


public class TapTostart : MonoBehaviour {
	
	public static bool affichscore;

	SpriteRenderer sp;

	// Use this for initialization
	void Start () {

		StartCoroutine ("fade");
		// Static, so it is reset here; otherwise a reloaded scene keeps true from the last run.
		affichscore = false;
		sp = GetComponent<SpriteRenderer>();

	}

	void OnMouseDown(){

		StartCoroutine("gamestart");

	}

	IEnumerator gamestart(){

		affichscore = true;

		GameObject[] objs = GameObject.FindGameObjectsWithTag ("Tuto");

		foreach (GameObject obj in objs) {

			obj.transform.DOLocalMoveX (-20, 0.5f);
						
		}

		// Stops the blink and its tween so they cannot undo the fade to zero.
		StopCoroutine ("fade");
		this.sp.DOKill ();
		sp.DOFade (0f ,0.3f);
		yield return new WaitForSecondsRealtime (1f);

		foreach (GameObject obj1 in GameObject.FindGameObjectsWithTag ("Tuto")) {

			Destroy (obj1);

		}

		Destroy (this.gameObject);



	}



	IEnumerator fade(){

		this.gameObject.GetComponent<SpriteRenderer>().DOFade (0f ,1f);
		yield return new WaitForSecondsRealtime (1f);
		this.gameObject.GetComponent<SpriteRenderer>().DOFade (1f ,1f);
		yield return new WaitForSecondsRealtime (1f);
		StartCoroutine ("fade");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
