/*
 * Shows the saved level number and the next one, and fills a progress bar with the furthest x the
 * middle part has reached, as a fraction of the finish object's x.
 */
using UnityEngine;
using UnityEngine.UI;
public class InGame : MonoBehaviour {

    public Image fillImg;

    public Text currentLvl;
    public Text nextLvl;

    private GameObject player;
    private GameObject endPoint;
    private float playerPosX;



	// Use this for initialization
	void Start () {
        player = GameObject.Find("part-3");
        endPoint = GameObject.FindGameObjectWithTag("Finish");
        int level = PlayerPrefs.GetInt("level", 0);
        currentLvl.text = level.ToString();
        nextLvl.text = (level + 1).ToString();

    }
	
	// Update is called once per frame
	void Update () {
        if (player.transform.position.x > playerPosX)
        {
            playerPosX = player.transform.position.x;
            // The fill is capped at 1; for example, the part at x 30 with the finish at x 60 gives
            // 0.5.
            float fill = Mathf.Min(1,playerPosX / endPoint.transform.position.x);
            fillImg.fillAmount = fill;
        }
    }
}
