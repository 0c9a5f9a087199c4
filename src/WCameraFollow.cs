/*
 * Spawns the saved character, eases the camera after it and ends the round. Awake instantiates the
 * char prefab that matches CurrentChar (default 1; any other value spawns none) and counts the
 * Target rivals 0.8 s later. FixedUpdate trails the followed object, eases the offsets toward
 * static targets that PlayerMovement.Scale raises, and loads Paudium once the kill count equals
 * the rival count. Continue, the handler of Continuebutton (shown when the player falls), loads
 * Paudium too.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WCameraFollow : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset, Zoffset, Xoffset;
    /// <summary>
    /// Start copies the inspector offsets into these, so every scene load resets the growth.
    /// </summary>
    public static float newxoffset, newyoffset, newzoffset;
    public GameObject SizeUp;
    public GameObject char1, char2, char3, char4, char5, char6;


    public static int PlayersAmount;
    bool StartLookingForGameEnd;
    public GameObject Continuebutton;

    private void Awake()
    {
        PlayersAmount = 0;
        StartCoroutine("after");
        if (PlayerPrefs.GetInt("CurrentChar", 1) == 1)
        {
            Instantiate(char1);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 2)
        {
            Instantiate(char2);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 3)
        {
            Instantiate(char3);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 4)
        {
            Instantiate(char4);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 5)
        {
            Instantiate(char5);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 6)
        {
            Instantiate(char6);
        }
    }

    IEnumerator after()
    {
        yield return new WaitForSecondsRealtime(.8f);
        foreach (GameObject rival in GameObject.FindGameObjectsWithTag("Target"))
        {
            PlayersAmount++;
        }
        // The end check stays off until this is set; otherwise zero kills would already equal zero
        // counted rivals.
        StartLookingForGameEnd = true;
    }


    public void Continue()
    {
        SceneManager.LoadScene("Paudium");
    }

    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }

    IEnumerator DoSizeUp()
    {
        SizeUp.transform.DOKill();
        SizeUp.GetComponent<Image>().DOKill();
        SizeUp.transform.DOScale(SizeUp.transform.localScale * 1.2f, .2f);
        SizeUp.GetComponent<Image>().DOFade(1f, .2f);
        yield return new WaitForSecondsRealtime(2f);
        SizeUp.transform.DOScale(SizeUp.transform.localScale / 1.2f, .2f);
        SizeUp.GetComponent<Image>().DOFade(0f, .5f);


    }


    void Start()
    {
        Application.targetFrameRate = 60;

        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;


    }


    void FixedUpdate()
    {
        Vector3 wantedPos = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);
        // The height is the absolute Yoffset, not an offset from the target, and each fixed step
        // closes 5% of the remaining gap.
        Vector3 SmothPos = Vector3.Lerp(transform.position, wantedPos, .05f);
        transform.position = SmothPos;

        if (Yoffset != newyoffset)
        {
            // At a 0.02 s step each call moves 20% of the remaining gap; only y is compared
            // because Scale changes both offsets together.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10f);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10f);
        }

        if (Global_SuperDog.KillsNumber == PlayersAmount && StartLookingForGameEnd)
        {
            SceneManager.LoadScene("Paudium");
        }
    }
}
