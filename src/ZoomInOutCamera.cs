/*
 * Recomputes targetOrtho every frame as 1.5 times the main camera's current orthographic size,
 * replacing the value set in Start.
 */
using UnityEngine;

public class ZoomInOutCamera : MonoBehaviour {


	public float targetOrtho ;
	public float zoomSpeed = 1f ;
	public float smoothSpeed = 2 ;

	// Use this for initialization
	void Start () {

		targetOrtho = Camera.main.orthographicSize ;

	}


	void Update(){

		targetOrtho = Camera.main.orthographicSize * 1.5f ;

	}

}
