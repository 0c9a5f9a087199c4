/*
 * Toggles background music on the main camera's AudioSource and swaps the on and off buttons to
 * match. soundon is static, so the choice carries across scenes, and XAudioManager reads it at
 * start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public GameObject soundgameobjecton;//设置按钮
    public GameObject soundgameobjectoff;
    public static bool soundon = true; //声音

    void Start()
    {
        if (soundon)
        {
            soundgameobjectoff.SetActive(false);
            soundgameobjecton.SetActive(true);
            Camera.main.GetComponent<AudioSource>().Play();
        }
        else
        {
            soundgameobjectoff.SetActive(true);
            soundgameobjecton.SetActive(false);
            Camera.main.GetComponent<AudioSource>().Stop();
        }
    }
    /// <summary>
    /// Clicking the on button turns sound off, and clicking the off button turns it back on.
    /// </summary>
    public void OnSoundOnBtnClick()
    {
        soundgameobjecton.SetActive(false);
        soundgameobjectoff.SetActive(true);
        soundon = false;
        Camera.main.GetComponent<AudioSource>().Stop();
    }
    public void OnSoundOffBtnClick()
    {
        soundgameobjecton.SetActive(true);
        soundgameobjectoff.SetActive(false);
        soundon = true;
        Camera.main.GetComponent<AudioSource>().Play();
    }
}
