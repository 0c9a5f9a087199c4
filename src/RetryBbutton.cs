/*
 * Reloads the buddytoss scene when its collider is clicked. Meanwhile it pulses its scale between
 * 0.4 and 0.5 through a coroutine that restarts itself every 0.4 real seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class RetryBbutton : MonoBehaviour {


	public RetryBbutton()
	{
		
	}


	void OnMouseDown(){


			SceneManager.LoadScene ("buddytoss");



	}


	void Start () {
	
		StartCoroutine ("grow");

	}


	IEnumerator grow(){


		this.transform.DOScale ( 0.4f , 0.2f);
		yield return new WaitForSecondsRealtime (0.2f);
		this.transform.DOScale (0.5f , 0.2f);
		yield return new WaitForSecondsRealtime (0.2f);

		StartCoroutine ("grow");

	}


	// Update is called once per frame
	void Update () {
	}
}
