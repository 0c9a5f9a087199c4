/*
 * Converts the object's world position to viewport coordinates and returns if the object is
 * visible. Otherwise it projects the point onto the viewport border and logs the result.
 */
using UnityEngine;

public class PointToenemy : MonoBehaviour {

    Vector3 screenPos;
    Vector2 onScreenPos;
    float max;

    Camera camera;

    void Start () {
        camera = Camera.main;
	}
	
	
	void Update () {
        screenPos = camera.WorldToViewportPoint(transform.position);

        if(screenPos.x >= 0 && screenPos.x <= 1 && screenPos.y>= 0 && screenPos.y <= 1)
        {
            Debug.Log("already on screen, don't bother with the rest!");  
            return;
        }

        onScreenPos = new Vector2(screenPos.x - 0.5f, screenPos.y - 0.5f) * 2;

        max = Mathf.Max(Mathf.Abs(onScreenPos.x), Mathf.Abs(onScreenPos.y));

        // For example, a viewport point (1.5, 0.5) centres to (2, 0), max is 2, and the result is
        // (0.5, 0) + (0.5, 0.5) = (1, 0.5), on the right edge.
        onScreenPos = (onScreenPos / (max * 2)) + new Vector2(0.5f, 0.5f);

        Debug.Log(onScreenPos);
	}
}
