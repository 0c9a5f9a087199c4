/*
 * Pressing G saves the screen size as a "width X height" string and adds one to the saved "number"
 * counter, which starts from 0.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour {

	string resolution;
	public KeyCode key =KeyCode.G;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
        if (Input.GetKeyDown(key))
        {
            resolution = "" + Screen.width + "X" + Screen.height;
            PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);

        }
	}
}
