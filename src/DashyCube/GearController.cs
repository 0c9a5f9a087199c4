/*
 * Spins this object about the z axis at 150 degrees per second.
 */
using UnityEngine;

namespace DashyCube
{
    public class GearController : MonoBehaviour
    {
        void Update()
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * 150f);
        }
    }
}
