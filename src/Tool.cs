/*
 * Drives the swing tool. PlayAnimation fires the Kick trigger once until ResetAnim clears _isKick.
 * Kick asks the tool controller to check collisions, and SwingSound plays the swing clip.
 */
using UnityEngine;

// script for main tool of the game

public class Tool : MonoBehaviour
{


	// animator of the tool
	public Animator ToolAnim;
	// script of the tool
	public ToolController ToolController;





	// help to avoid to restart the animation during the kick process
	private bool _isKick;
	void Start()
	{
		_isKick = false;
	}



	// play the animation of tool 
	// kick animation handler
	public void PlayAnimation()
	{
		// Calls made while a swing is in progress are ignored. No further swing fires until
		// ResetAnim runs.
		if (!_isKick)
		{
			ToolAnim.SetTrigger("Kick");
			_isKick = true;
		}

	}



	// check for collision of kick 
	public void Kick()
	{
		ToolController.CheckObjectCollision(); //call the check Collision function
	}




	// stop the animation of the tool
	public void StopAnim()
	{
		// The animator is switched off only after game over, which leaves the tool frozen in its
		// current pose.
		if (BuildingGameManager.Instance.isGameOver)
		{
			ToolAnim.enabled = false;
		}
	}


	// reset the animation
	public void ResetAnim()
	{
		_isKick = false;
	}


	// Swing sound of the tool
	public void SwingSound()
	{

		AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.SwingSound);
	}
}
