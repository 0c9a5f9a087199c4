/*
 * Spins two transforms about their y axes each frame, at the speed fields' value in degrees per
 * second. OnEnable sets one, gives both hands the same random int speed from 30 to 49 (the int
 * Range excludes 50), and lets the second hand start only after a random delay of 1 to 5 seconds
 * through Invoke.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour
{

    public Transform ClockHand1;
    public Transform Clockhand2;
    public float clockhan1speed;
    public float clockhand2speed;
    public bool one;
    public bool oneStart;
    private void OnEnable()
    {
        one = true;
        if(one)
        {
            clockhan1speed = clockhand2speed = Random.Range(30, 50);
            Invoke("StatRotae", Random.Range(1f, 5f));
        }
        else
        {
            clockhan1speed = Random.Range(30, 50);
            clockhand2speed = Random.Range(20, 25);
        }
    }

    void StatRotae()
    {
        oneStart = true;
    }
    // Update is called once per frame
    void Update()
    {
        if(one)
        {
            ClockHand1.Rotate(0, Time.deltaTime * clockhan1speed, 0);
            if(oneStart)
            {
                Clockhand2.Rotate(0, Time.deltaTime * clockhand2speed, 0);

            }
           
        }
        else
        {

            ClockHand1.Rotate(0, Time.deltaTime * clockhan1speed, 0);
            Clockhand2.Rotate(0, Time.deltaTime * clockhand2speed, 0);
        }
    }
}
