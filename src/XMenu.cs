/*
 * Runs the menu: parts that hit this object freeze as static bodies, Play loads the scene named by
 * the saved lastlevel number (0 by default), and the D key wipes all saved prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class XMenu : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D collision) {
       if (collision.gameObject.name.Contains("part")) {
           collision.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
    }
    public void PlayBtnpressed()
    {
        string level = PlayerPrefs.GetInt("lastlevel",0).ToString();
        SceneManager.LoadScene(level);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
        }
    }

}
