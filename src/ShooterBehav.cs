/*
 * While the game runs, sets the body's velocity every frame to move down at
 * MoveShootedCharacter.speed, and zeroes it once SGlobal.GameOver is set. Each click sets the
 * Animator's Shooting flag, and ToIdle clears it half a real second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ShooterBehav : MonoBehaviour {
	Rigidbody2D rb;

	Animator Myanim;
	public ShooterBehav()
	{
		
	}


	// Use this for initialization
	void Start () {

		rb = GetComponent<Rigidbody2D> ();
		Myanim = GetComponent<Animator> ();



	}
	IEnumerator ToIdle(){
	
		yield return new WaitForSecondsRealtime (0.5f);
		Myanim.SetBool ("Shooting",false);



	}


	// Update is called once per frame
	void Update () {

		if (!SGlobal.GameOver) {

			rb.velocity = new Vector2(0,-MoveShootedCharacter.speed);

				if( Input.GetMouseButtonDown(0)){
				Myanim.SetBool ("Shooting",true);
				StartCoroutine ("ToIdle");


				}
			
		} else {
			rb.velocity = new Vector2(0,0);
		}
	
	}
}
