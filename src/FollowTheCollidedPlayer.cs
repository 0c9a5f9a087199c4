/*
 * A crowd follower of LXZZ: while follow, it moves to target's position plus CurrentOffset. A free
 * follower that touches a crowd leader joins it: it takes the leader's texture and next slot.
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

    void OnTriggerEnter(Collider col)
    {
        ControlScript leader = col.GetComponentInParent<ControlScript>();
        if (follow || leader == null)
        {
            return;
        }
        GetComponent<Renderer>().material.mainTexture = leader.GetComponent<Renderer>().material.mainTexture;
        target = leader.gameObject;
        CurrentOffset = leader.PlayerOffsetList[leader.NextSlot];
        leader.NextSlot++;
        GetComponent<BoxCollider>().enabled = false;
        follow = true;
    }
}
