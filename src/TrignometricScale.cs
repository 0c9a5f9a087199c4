/*
 * Pulses the local scale around its starting value, which is held in StartScale, adding
 * ScaleLimit × sin(time × ScaleFrequency) on each axis.
 */
using UnityEngine;

public class TrignometricScale : MonoBehaviour
{
    public Vector3 ScaleLimit;
    public Vector3 ScaleFrequency;

    private Vector3 FinalScale;
    private Vector3 StartScale;

    // Start is called before the first frame update
    void Start()
    {
        StartScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {

            // With a start of 1 and a limit of 0.2, the axis ranges from 0.8 to 1.2. A limit
            // larger than the start makes the scale pass through zero and turn negative.
            FinalScale.x = StartScale.x + Mathf.Sin(Time.timeSinceLevelLoad * ScaleFrequency.x) * ScaleLimit.x;
            FinalScale.y = StartScale.y + Mathf.Sin(Time.timeSinceLevelLoad * ScaleFrequency.y) * ScaleLimit.y;
            FinalScale.z = StartScale.z + Mathf.Sin(Time.timeSinceLevelLoad * ScaleFrequency.z) * ScaleLimit.z;

            transform.localScale = new Vector3(FinalScale.x, FinalScale.y, FinalScale.z);
    }
}
