/*
 * Each physics step casts a ray along local −x and resets the conveyor segment owning the first
 * MoveColliderDetection collider it hits, looping the belt.
 */
using UnityEngine;

public class EndMovePoint : MonoBehaviour
{
    void FixedUpdate()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, -transform.right, out hit))
        {
            if (hit.collider.tag == "MoveColliderDetection")
            {
                hit.collider.gameObject.GetComponentInParent<ConveyorMove>().ResetPosition();

            }

        }
    }
}
