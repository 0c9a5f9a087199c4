/*
 * Drives the main menu: button handlers load game scenes or call the service, the sound buttons
 * set a shared static flag, and Update refreshes the lock overlay and coin label every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it persists across scene loads; MainTwoAudio reads it every frame.
    /// </summary>
    public static bool soundisClose = false;
    public Text cointext;
    public Service_SuperDog service;
    public GameObject soundon;
    public GameObject soundoff;

    public GameObject Lock;

    public void wxg()
    {
        SceneManager.LoadScene("SuperDogMainScene");
    }
    public void block()
    {
        SceneManager.LoadScene("chongchong");
    }
    public void gun()
    {
        SceneManager.LoadScene("chiji");
    }

    public void Knife()
    {
        SceneManager.LoadScene("1.Home");
    }
    public void people()
    {
        // While the lock overlay is shown, the button calls the service instead of loading the
        // scene.
        if (Lock.activeSelf)
        {
            service.CallComment(2);
        }
        else
        { SceneManager.LoadScene("buddyMenu"); }
    }
    public void danggan()
    {
        SceneManager.LoadScene("donggan");
    }

    public void Reward()
    {
        service.CallCdkey();
    }




    public void SoundOn()
    {
        soundoff.SetActive(true);
        soundon.SetActive(false);
        soundisClose = true;

    }
    public void SoundOff()
    {
        soundoff.SetActive(false);
        soundon.SetActive(true);
        soundisClose = false;
    }
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // The lock shows only when CommentAppear is 1 and TheRecordNumber[6] is 0; that path needs
        // TheRecordNumber assigned with at least seven entries.
        if (GlobalValue.CommentAppear == 1)
        {
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                Lock.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
            }
        }
        else
        {
            Lock.SetActive(false);
        }
        cointext.text = GlobalValue.Coin.ToString();

    }
}
