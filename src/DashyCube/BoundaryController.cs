/*
 * The main camera's corners in world space: bottom-left, top-left, top-right, bottom-right.
 */
using UnityEngine;

namespace DashyCube
{
    public class BoundaryController : MonoBehaviour
    {
        public static BoundaryController Instance { get; private set; }

        /// <summary>
        /// Each read builds a new array from Camera.main and the current Screen size. With screen z
        /// 0 the corners lie on the camera's own plane, so only an orthographic camera gives four
        /// distinct corners.
        /// </summary>
        public Vector3[] border => new Vector3[] { Corner(0, 0), Corner(0, Screen.height),
            Corner(Screen.width, Screen.height), Corner(Screen.width, 0) };

        void Awake()
        {
            Instance = this;
        }

        Vector3 Corner(float x, float y)
        {
            return Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));
        }
    }
}
