/*
 * While gamestart is true, shows the third-to-last entry of FSGlobal.OurPlayers on the attached
 * Text as rank 3, with its name and NextSlot count.
 */
using UnityEngine;
using UnityEngine.UI;

public class thirdtext : MonoBehaviour {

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

            // A null entry leaves the previous text in place; a player X holding 20 bots shows as
            // 3 - X (20). OurPlayers needs at least three entries.
            if(Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length-3] !=null)
            txt.text = "3 - " + Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length-3].transform.Find("NameHolder").GetComponent<FSNamePostion>().name+ " (" + Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 3].GetComponent<ControlScript>().NextSlot + ")";
        }
    }
}
