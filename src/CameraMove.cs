/*
 * The snake game's camera: unless _isStop, it keeps the distance along z to _Ball (the snake's
 * head) that it had when it first followed it.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameObject _Ball;
    public bool _isStop;
    float offsetZ = float.NaN;

    void LateUpdate()
    {
        if (_isStop || _Ball == null)
        {
            return;
        }
        if (float.IsNaN(offsetZ))
        {
            offsetZ = transform.position.z - _Ball.transform.position.z;
        }
        Vector3 position = transform.position;
        position.z = _Ball.transform.position.z + offsetZ;
        transform.position = position;
    }
}
