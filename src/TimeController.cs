/*
 * Sets Time.timeScale, resetting it to normal speed at Start. ChangeTime passes any value straight
 * through, so 0 pauses time-scaled updates.
 */
using UnityEngine;

// time controller script

public class TimeController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // by default time scale must be 1
        ChangeTime(1f);
    }

    // change the time of the game(1f= normal value)
    public void ChangeTime(float timeValue)
    {
        Time.timeScale = timeValue;
    }


}
