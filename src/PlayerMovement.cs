/*
 * Moves the player from the joystick, grabs and throws rivals, and handles falling off.
 * FixedUpdate sets the horizontal velocity from the joystick, and Update picks animator states,
 * throws when the touch is released and watches for a fall. A collision with a Target may grab it
 * and parent it above the head; releasing the touch runs FromThrowTowalk to launch it. Falling
 * below the arena shows the camera's continue button, hides the player and makes one ad call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public Joystick joystick;
    private Rigidbody rb;
    public float Speed;

    private Vector3 VelocityExceptY;
    public GameObject CollectedGameObject;
    public bool Walk = true;

    public Animator MyAnim;

    public bool HaveSomethingInTheHand;
    int randomWalking;
    public GameObject TapToContiniue;




    // Use this for initialization
    void Start()
    {
        Camera.main.GetComponent<WCameraFollow>().FollowedObject = transform;
        MyAnim = transform.Find("Chr_v001").GetComponent<Animator>();
        joystick = FindObjectOfType<Joystick>();
        rb = GetComponent<Rigidbody>();
        StartCoroutine("RandomWalkingType");
        PlayerPrefs.SetString("OurPlayerAvatar", transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
    }


    /// <summary>
    /// Each call compounds: the scale grows by 10%, using the x scale for all axes, and the shared
    /// camera offsets grow by 5%, so two calls give 1.21 and 1.1025 times the original.
    /// </summary>
    public void Scale()
    {

        transform.DOScale(transform.localScale.x * 1.1f, 0.4f);
        WCameraFollow.newyoffset *= 1.05f;
        WCameraFollow.newzoffset *= 1.05f;
        Camera.main.GetComponent<WCameraFollow>().DoSize();
    }


    IEnumerator PickToWalkPick()
    {
        yield return new WaitForSecondsRealtime(1f);
        MyAnim.SetInteger("CurrentStat", 6);
    }

    public void PickedUpAnimationTrigger()
    {
        StartCoroutine("PickedUpAnim");
    }


    IEnumerator PickedUpAnim()
    {
        MyAnim.SetInteger("CurrentStat", 8);
        yield return new WaitForSecondsRealtime(1f);
        MyAnim.SetInteger("CurrentStat", 9);
    }


    /// <summary>
    /// The hand is marked empty only 1.2 s after release, so OnCollisionEnter cannot grab again
    /// until then; the thrown rival's box collider comes back after 0.2 s.
    /// </summary>
    IEnumerator FromThrowTowalk()
    {
        CollectedGameObject.GetComponent<Rigidbody>().isKinematic = false;
        CollectedGameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 250f);
        CollectedGameObject.GetComponent<Rigidbody>().AddForce(0, 350, 0);

        CollectedGameObject.transform.parent = null;
        yield return new WaitForSecondsRealtime(.2f);
        CollectedGameObject.GetComponent<BoxCollider>().enabled = true;
        yield return new WaitForSecondsRealtime(1f);
        HaveSomethingInTheHand = false;

    }

    IEnumerator RandomWalkingType()
    {
        // The int Range excludes 4, so the walk variant is 1 to 3; restarting the coroutine rolls
        // it again every 3 to 6 real-time seconds.
        randomWalking = UnityEngine.Random.Range(1, 4);
        yield return new WaitForSecondsRealtime(UnityEngine.Random.Range(3f, 6f));
        StartCoroutine("RandomWalkingType");
    }

    int vulnerbale;
    void OnCollisionEnter(Collision col)
    {
        // Rolled again on every collision; only 2 or 3 allow a grab, so a touch grabs a rival two
        // times in three.
        vulnerbale = UnityEngine.Random.Range(1, 4);

        if (col.gameObject.tag == "Arena" && Walk == false)
        {
            Walk = true;
        }
        else if (col.gameObject.tag == "Target" && vulnerbale > 1 && !col.gameObject.GetComponent<EnemyBehaviour>().HaveSomethingInTheHand && !HaveSomethingInTheHand)
        {

            // A grab needs both hands to be empty; the rival's agent, physics and collider are
            // switched off so it rides on this transform until it is thrown.
            col.gameObject.GetComponent<EnemyBehaviour>().Walk = false;
            col.gameObject.GetComponent<EnemyBehaviour>().isjump = true;
            col.gameObject.GetComponent<NavMeshAgent>().enabled = false;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            CollectedGameObject = col.gameObject;
            col.gameObject.transform.parent = gameObject.transform;
            col.gameObject.GetComponent<EnemyBehaviour>().WhoShootedMe = gameObject;
            HaveSomethingInTheHand = true;
            MyAnim.SetInteger("CurrentStat", 5);
            col.gameObject.GetComponent<EnemyBehaviour>().IsInHand = true;
            col.gameObject.GetComponent<EnemyBehaviour>().PickedUpAnimationTrigger();
            StartCoroutine("PickToWalkPick");
            col.gameObject.transform.DOLocalMove(new Vector3(0.015f, 2.2f, 0f), 0.8f, false);
            col.gameObject.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);

        }

    }

    void FixedUpdate()
    {
        if (Walk == true)
        {


            // The y velocity is kept so gravity still acts; while Walk is false the body moves
            // only by physics.
            rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);


            if (Input.GetMouseButton(0))
            {
                VelocityExceptY = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                // Faces the direction of travel on the flat plane; the zero check skips
                // LookRotation when there is no direction.
                if (VelocityExceptY != Vector3.zero) transform.rotation = Quaternion.LookRotation(VelocityExceptY);

            }
        }
    }


    void Update()
    {

     

        if (Input.GetMouseButtonUp(0) && HaveSomethingInTheHand && CollectedGameObject.transform.parent == transform)
        {

         

            // Stops the carry tweens so they no longer move the rival once the throw unparents it
            // and applies force.
            CollectedGameObject.transform.DOKill();
            MyAnim.SetInteger("CurrentStat", 7);
            StartCoroutine("FromThrowTowalk");
        }

        if (HaveSomethingInTheHand == false && Walk == true)
        {
            // A speed under 0.2 shows idle state 1, and a speed over it shows walk state 2, 3 or 4
            // chosen by randomWalking; exactly 0.2 leaves the state unchanged.
            if (rb.velocity.magnitude < .2f)
            {
                MyAnim.SetInteger("CurrentStat", 1);
            }
            else if (rb.velocity.magnitude > .2f)
            {
                if (randomWalking == 1) MyAnim.SetInteger("CurrentStat", 2);
                else if (randomWalking == 2) MyAnim.SetInteger("CurrentStat", 3);
                else if (randomWalking == 3) MyAnim.SetInteger("CurrentStat", 4);
            }
        }

        if (transform.position.y < -4f)
        {
            Camera.main.GetComponent<WCameraFollow>().Continuebutton.SetActive(true);
            gameObject.SetActive(false);
        }

        // This still runs in the frame the player is hidden, because SetActive(false) does not end
        // the current Update; isShowAds limits the ad to one call.
        if (Camera.main.GetComponent<WCameraFollow>().Continuebutton.activeSelf && !isShowAds)
        {
            CallShowAds();
            isShowAds = true;
        }
    }

    private bool isShowAds;
    /// <summary>
    /// Calls show_Inter_Ad on the current Unity Android activity; AndroidJavaClass needs an Android
    /// player.
    /// </summary>
    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }
}
