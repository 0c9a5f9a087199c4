/*
 * A character's lock: isLock is on while the character may not be played.
 */
using UnityEngine;

public class PlayerLock : MonoBehaviour
{
    public bool isLock;
}
