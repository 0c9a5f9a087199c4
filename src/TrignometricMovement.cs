/*
 * Makes the local position oscillate around where the object started. Each frame recomputes the
 * position from the start point and Time.timeSinceLevelLoad, so nothing builds up over time and
 * the motion restarts with each scene load.
 */
using UnityEngine;

public class TrignometricMovement : MonoBehaviour
{
    

    public Vector3 Distance;
    public Vector3 MovementFrequency;

    private Vector3 Moveposition;
    private Vector3 startPosition;

    


    public bool circular;

   
                                     
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {


      

        // x and z follow sin and swing ±Distance. y follows cos when circular is set, otherwise
        // sin, and swings ±Distance.y; a frequency of 2 gives one cycle every π s.
        Moveposition.x = startPosition.x + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.x) * Distance.x;
        if (circular)
        {
            Moveposition.y = startPosition.y + Mathf.Cos(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
        }
        else
        {
            Moveposition.y = startPosition.y + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
        }
        Moveposition.z = startPosition.z + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.z) * Distance.z;

        transform.localPosition = new Vector3(Moveposition.x,Moveposition.y,Moveposition.z);
    }
}
