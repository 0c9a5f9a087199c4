/*
 * Keeps this object above the "Player"-tagged object on the X/Z plane at its own height, starting
 * 0.8 real seconds after Awake.
 */
using System.Collections;
using UnityEngine;

public class FollowOurPlayer : MonoBehaviour
{
    public Transform ourplayr;
    bool follow;
    private void Awake()
    {
        StartCoroutine("af");
    }

    IEnumerator af()
    {
        yield return new WaitForSecondsRealtime(.8f);
        // If several objects carry the tag, the last one found wins. If none do, follow stays
        // false and nothing moves.
        foreach(GameObject g in GameObject.FindGameObjectsWithTag("Player"))
        {
            ourplayr = g.gameObject.transform;
            follow = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (follow == true)
        {
            transform.position = new Vector3(ourplayr.position.x, transform.position.y, ourplayr.position.z);
        }
    }
}
