/*
 * Keeps the main camera trailing FollowedObject at a fixed height and X/Z offset, easing toward
 * that point on each physics step. KillEvent enlarges the static new offsets at crowd milestones
 * and calls DoSize, which pulses the SizeUp image. FixedUpdate then eases the live offsets toward
 * the new values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LCameraFollow : MonoBehaviour {

    public Transform FollowedObject;
    public float Yoffset;
    public float Zoffset;
    public float Xoffset;

    public static float newxoffset;
    public static float newyoffset;
    public static float newzoffset;

    public GameObject SizeUp;
    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 60;

        // These override the Inspector values for Y and Z; Xoffset keeps its Inspector value.
        Yoffset = 18f;
        Zoffset = -25f;

        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;
	}

    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }
	
    IEnumerator DoSizeUp()
    {
        SizeUp.transform.DOKill();
        SizeUp.GetComponent<Image>().DOKill();
        SizeUp.transform.DOScale(SizeUp.transform.localScale * 1.1f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(1f, 0.2f);


        // The wait uses real time, so the badge still fades out while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(2f);

        // Scales from the current size, so if the grow tween has finished, each pulse leaves a net
        // factor of 1.1 × 0.9 = 0.99.
        SizeUp.transform.DOScale(SizeUp.transform.localScale*0.9f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(0f, 0.5f);

    }


	void FixedUpdate () {

        Vector3 TargetPos = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);
        // Moves 5% of the remaining gap on each fixed step; Y is an absolute height, not an offset
        // from the target.
        Vector3 SmoothPos = Vector3.Lerp(transform.position, TargetPos, 0.05f);
        transform.position = SmoothPos;

        if(Yoffset!=newyoffset)
        {
            // With a 0.02 s fixed step, t is 0.2, so each step closes a fifth of the gap; Z is
            // eased only while Y still differs.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10);
        }
    }
}
