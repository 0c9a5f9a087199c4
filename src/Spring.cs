/*
 * Each frame redraws up to two lines, each from a fixed anchor object to the ball; a line whose
 * renderer is unset is skipped.
 */
using UnityEngine;

public class Spring : MonoBehaviour {

    public LineRenderer lr1;
    public LineRenderer lr2;

    public GameObject static1;
    public GameObject static2;
    public GameObject ball;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (lr1)
        {
            lr1.SetPosition(0, static1.transform.position);
            lr1.SetPosition(1, ball.transform.position);
        }

        if (lr2)
        {
            lr2.SetPosition(0, static2.transform.position);
            lr2.SetPosition(1, ball.transform.position);
        }
    
    }
}
