/*
 * Forwards a reward button click to Service_SuperDog.CallVideo with the arguments 0 and 1.
 */
using UnityEngine;

public class PeopleReward : MonoBehaviour {

    public Service_SuperDog service;
    public GameObject videoreward;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnRewardBtnClick () {
        service.CallVideo(0, 1);
    }
}
