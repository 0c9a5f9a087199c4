/*
 * Each frame, writes a stored name from PlayerPrefs into the attached Text, using the Name key or
 * the FSName key according to the GameObject's name, with a default for each. Objects with any
 * other name keep their text.
 */
using UnityEngine;
using UnityEngine.UI;
public class OurPlayerName : MonoBehaviour {

    Text nameText;
    Text name_FS;
	// Use this for initialization
	void Start () {
        nameText = GetComponent<Text>();
        name_FS = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        if(gameObject.name == "OurPlayerName")
        {
            nameText.text = PlayerPrefs.GetString("Name", "外星狗"); ;
        }
        

        if (gameObject.name == "OurPlayerName_FS")
        {
            name_FS.text = PlayerPrefs.GetString("FSName", "粉丝"); ;
        }
	}
}
