/*
 * A crowd leader of LXZZ: NextSlot is its crowd size and the slot the next follower takes, and
 * PlayerOffsetList holds the followers' offsets from it. The Player's leader walks by the LJoystick.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControlScript : MonoBehaviour
{
    public int NextSlot;
    public List<Vector3> PlayerOffsetList = new List<Vector3>();
    public float speed = 10f;
    LJoystick joystick;

    void Update()
    {
        if (tag != "Player")
        {
            return;
        }
        // The joystick is switched on only when the round starts.
        if (joystick == null)
        {
            joystick = FindObjectOfType<LJoystick>();
            return;
        }
        transform.position += new Vector3(joystick.Horizontal, 0f, joystick.Vertical) * speed * Time.deltaTime;
    }
}
