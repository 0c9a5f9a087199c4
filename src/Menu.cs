/*
 * Runs the menu. Start plays the BG track, and PlayButton zeroes the saved jump total and fades to
 * the game scene over 1 s. Back loads "Main" and destroys the AudioManager object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{

    void Start()
    {
        AudioManager._instance.PlaySound("BG");
    }

    void Update()
    {
        
    }

    public void PlayButton()
    {
        PlayerPrefs.SetInt("Jumps", 0);
        Initiate.Fade("dongganGame", Color.black, 1.0f);
    }

    public void Back()
    {
        SceneManager.LoadScene("Main");
        Destroy(GameObject.Find("AudioManager"));
        
    }
}
