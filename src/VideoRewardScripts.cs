/*
 * Shows its own object only when GlobalValue.VideoAppear is 1. Its button handler calls
 * CallVideo(7) on the assigned service.
 */
using UnityEngine;

public class VideoRewardScripts : MonoBehaviour {

    public Service service;


    // Use this for initialization
    void Start () {
        if (GlobalValue.VideoAppear == 1)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }


    public void rewardBtnClick()
    {
        service.CallVideo(7);
        

    }
}
