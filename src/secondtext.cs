/*
 * While gamestart is true, shows the second-to-last entry of FSGlobal.OurPlayers on the attached
 * Text as rank 2, with its name and NextSlot count.
 */
using UnityEngine;
using UnityEngine.UI;
public class secondText : MonoBehaviour {

    Text txt;
    // Use this for initialization
    void Start () {
        txt = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (FSGlobal.gamestart == true)
        {
            // A null entry leaves the previous text in place; a player X holding 35 bots shows as
            // 2 - X (35). OurPlayers needs at least two entries.
            if (Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 2] != null)
                txt.text = "2 - " + Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 2].transform.Find("NameHolder").GetComponent<FSNamePostion>().name + " (" + Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 2].GetComponent<ControlScript>().NextSlot + ")";
        }
	}
}
