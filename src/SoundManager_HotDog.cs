/*
 * Shows one of two toggle buttons and plays or stops the main camera's AudioSource according to
 * the static soundon flag. Because that flag is static, the choice outlives scene loads.
 */
using UnityEngine;

public class SoundManager_HotDog : MonoBehaviour {

    public GameObject soundgameobjecton;
    public GameObject soundgameobjectoff;
    public static bool soundon = true;
    // Use this for initialization
    void Start () {
        if (soundon == true) {
            soundgameobjectoff.SetActive (false);
            soundgameobjecton.SetActive (true);
            Camera.main.GetComponent<AudioSource> ().Play ();
        } else {
            soundgameobjectoff.SetActive (true);
            soundgameobjecton.SetActive (false);
            Camera.main.GetComponent<AudioSource> ().Stop ();
        }
    }

    /// <summary>
    /// The names are inverted: clicking the "on" button turns sound off.
    /// </summary>
    public void OnSoundOnBtnClick () {
        soundgameobjecton.SetActive (false);
        soundgameobjectoff.SetActive (true);
        soundon = false;
        Camera.main.GetComponent<AudioSource> ().Stop ();
    }

    public void OnSoundOffBtnClick () {
        soundgameobjecton.SetActive (true);
        soundgameobjectoff.SetActive (false);
        soundon = true;
        Camera.main.GetComponent<AudioSource> ().Play ();
    }
}
