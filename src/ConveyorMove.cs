/*
 * Moves a conveyor segment each physics step at the manager's speed. When EndMovePoint calls
 * ResetPosition, the segment jumps back to x 0 at a fixed z offset from the reset point.
 */
using UnityEngine;


public class ConveyorMove : MonoBehaviour
{
    public Vector3 Direction;
    public Transform ResetPosoition;
    public BuildingGameManager gameManager;
    private void FixedUpdate()
    {
        transform.Translate(Direction * gameManager.ConveyorMoveSpeed * Time.deltaTime);
    }

    public void ResetPosition()
    {
        transform.position = new Vector3(0, ResetPosoition.position.y, ResetPosoition.position.z - 11.54f);
    }
}
