/*
 * Pins a UI label to a world object: LateUpdate places the label at the object's screen point plus
 * Offset, and destroys the label once the object's parent is inactive. The OurPlayerName label
 * finds its target by tag after 0.5 s; other labels copy their own text into the target's
 * GetThisName after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;

    private void Awake()
    {
        if(gameObject.name == "OurPlayerName")
        {
            StartCoroutine("getnamesupport");
        }
        if (TrackObject != null && TrackObject.transform.parent.gameObject.tag != "Player")
        {
            StartCoroutine("Da");
        }
    }

    IEnumerator Da()
    {
        yield return new WaitForSecondsRealtime(1f);
        TrackObject.GetComponent<GetThisName>().ThisName = gameObject.GetComponent<Text>().text;
    }

    IEnumerator getnamesupport()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        foreach (GameObject handler in GameObject.FindGameObjectsWithTag("OurPlayerNameHandler"))
        {
            // If several objects carry the tag, the last one found is kept.
            TrackObject = handler.gameObject;
        }
    }

    private void LateUpdate()
    {
        if (TrackObject!=null)
        {
            gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
        }
        if (TrackObject != null)
        {
            if (!TrackObject.transform.parent.gameObject.activeSelf)
            {
                Destroy(gameObject);
            }
        }
    }
}
