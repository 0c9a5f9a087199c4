/*
 * Sways the object between +10 and -10 degrees about the z axis without end. Each 0.4 s tween is
 * followed by a 0.5 s real-time wait before the coroutine restarts itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class RotateBody : MonoBehaviour {


	public RotateBody()
	{
		
	}


	// Use this for initialization
	void Start () {
		
		StartCoroutine ("rotate");

	}


	IEnumerator rotate(){
		
		this.transform.DORotate (new Vector3(0f,0f,10f) , 0.4f);
		yield return new WaitForSecondsRealtime (0.5f);
		this.transform.DORotate (new Vector3(0f,0f,-10f) , 0.4f);
		yield return new WaitForSecondsRealtime (0.5f);
		StartCoroutine ("rotate");

	}
	

	// Update is called once per frame
	void Update () {
	}
}
