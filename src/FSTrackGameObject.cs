/*
 * Pins a UI label over TrackObject (a leader's "NameHolder"), as TrackGameObject does: each frame
 * the label goes to the object's screen point plus Offset, and that FSNamePostion's name becomes
 * its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FSTrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;

    void LateUpdate()
    {
        if (TrackObject != null)
        {
            transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
            TrackObject.GetComponent<FSNamePostion>().name = GetComponent<Text>().text;
        }
    }
}
