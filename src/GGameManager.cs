/*
 * Switches between the shop panel and the play view, and skins every child sprite of the player
 * with the spriteGroup entry stored under PlaySelected. Awake resets the time scale to 1, so a
 * scene loaded while paused runs normally.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GGameManager : MonoBehaviour {
    public GameObject shopPanel;
    public GameObject otherPanel;
    public GameObject hand;
    public GameObject player;

    public Sprite[] spriteGroup;

    // Use this for initialization
    private void Awake () {
        ChangeColor ();
        Time.timeScale = 1;
    }

    public void ShopBtnClick () {
        shopPanel.SetActive (true);
        otherPanel.SetActive (false);
        hand.SetActive (false);
        player.SetActive (false);
    }

    public void Back () {
        otherPanel.SetActive (true);
        shopPanel.SetActive (false);
        hand.SetActive (true);
        player.SetActive (true);
        ChangeColor ();
    }

    public void ChangeColor () {
        // The saved index is not range-checked, so it must stay inside spriteGroup; with nothing
        // saved it reads 0.
        int selected = PlayerPrefs.GetInt ("PlaySelected");
        foreach (Transform child in player.transform) {
            child.GetComponent<SpriteRenderer> ().sprite = spriteGroup[selected];
        }
    }

    public void BackMain () { //返回主界面
        Destroy (GameObject.Find ("Sound Manger"));
        SceneManager.LoadScene ("MainUI"); //跳转至主界面

    }
}
