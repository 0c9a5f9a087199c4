/*
 * Button handler that requests video reward (3, 2) from Service_SuperDog, whose callback then
 * increments skinitem.
 */
using UnityEngine;

public class YVideoReward : MonoBehaviour {

    public Service_SuperDog service;
    // Use this for initialization
    void Start () {
	
	}

    public void OnVideoReward() {
        

        service.CallVideo(3, 2);
        
    }

	
}
