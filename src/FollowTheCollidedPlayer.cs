/*
 * A crowd follower of LXZZ: while follow, it moves to target's position plus CurrentOffset.
 */
using UnityEngine;

public class FollowTheCollidedPlayer : MonoBehaviour
{
    public GameObject target;
    public Vector3 CurrentOffset;
    public bool follow;

    void Update()
    {
        if (follow && target != null)
        {
            transform.position = Vector3.Lerp(transform.position, target.transform.position + CurrentOffset, 10f * Time.deltaTime);
        }
    }
}
