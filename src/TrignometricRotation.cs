/*
 * Swings the local Euler angles in a sine wave around the starting rotation. Each axis has its own
 * amplitude in degrees and its own frequency.
 */
using UnityEngine;

public class TrignometricRotation : MonoBehaviour
{
    public Vector3 AngleLimit;
    public Vector3 RotationFrequency;

    private Vector3 FinalRotation;
    private Vector3 StartRotation;
    // Start is called before the first frame update
    void Start()
    {
        StartRotation = transform.localEulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Both vectors must be non-zero, or the rotation is left as it is. For example,
        // AngleLimit.z 30 with frequency 2 swings z ±30° around the start every π s.
        if(AngleLimit != Vector3.zero && RotationFrequency != Vector3.zero)
        {
            FinalRotation.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.x)* AngleLimit.x;
            FinalRotation.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.y)* AngleLimit.y;
            FinalRotation.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.z)* AngleLimit.z;

            transform.localEulerAngles = new Vector3(FinalRotation.x, FinalRotation.y, FinalRotation.z);
        }
     
    }
}
