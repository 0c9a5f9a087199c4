/*
 * Controls the HingeJoint2D motor from the keyboard. Holding A sets the motor's speed to 100 and
 * turns the motor on, and releasing D turns it off; each step prints a motor value.
 */
using UnityEngine;

public class temp : MonoBehaviour
{
    public Rigidbody2D rb2d;
    HingeJoint2D jointRef;
    public float speed = 200f;
    JointMotor2D motorRef;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        jointRef = GetComponent<HingeJoint2D>();
        motorRef = jointRef.motor;
        // The motor starts switched off, whatever the joint had been set to.
        jointRef.useMotor = false;


        print(motorRef.maxMotorTorque);
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            motorRef.motorSpeed = 100;
            jointRef.motor = motorRef;
            jointRef.useMotor = true;
            print(motorRef.motorSpeed);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            jointRef.useMotor = false;
            print(motorRef.maxMotorTorque);
        }
    }
}
