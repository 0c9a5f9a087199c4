/*
 * Turns a mouse drag into a launch while the sausage is held. Pressing slows time to 0.15 and
 * records the start point. Dragging rotates this indicator toward the cursor and stretches it with
 * the drag length. Releasing restores normal time and has SausageControl launch the movable end.
 */
using UnityEngine;

public class SausageDirect : MonoBehaviour
{
    public SpriteRenderer sprRen;
    float dist, rotationX, scaleY;
    Vector3 touchpos,offset, desiredpos;
    SausageControl sausageControl;
    public float timeScale;
    // Use this for initialization
    void Start()
    {
        sprRen = GetComponent<SpriteRenderer>();
        sausageControl = FindObjectOfType<SausageControl>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && sausageControl.isBodyAttached)
        {
            Time.timeScale = 0.15f;
            timeScale = Time.timeScale;
            sausageControl.gameStarted = true;
            sprRen.enabled = true;
            // A depth of 10 places the point 10 units in front of the camera before it is
            // converted to world space.
            touchpos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            touchpos = Camera.main.ScreenToWorldPoint(touchpos); 
        }
        if (Input.GetMouseButton(0) && sausageControl.isBodyAttached) {
            Vector3 tempPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            tempPos = Camera.main.ScreenToWorldPoint(tempPos);

            gameObject.GetComponentInChildren<SpriteRenderer>().enabled = true;
            Vector3 offset = tempPos - touchpos;

            transform.LookAt(tempPos);
            transform.rotation *= Quaternion.Euler(new Vector3(0, -90, -90));
            // The stretch is a fifth of the drag distance, capped at 0.6, so the y scale ranges
            // from 0 to 3; a 2-unit drag gives 0.4 and a scale of 2.
            dist = Vector3.Distance(touchpos, tempPos) * 0.2f;
            if (dist < 0) {
                dist = 0;
            }
            if (dist > 0.6) {
                dist = 0.6f;
            }
            rotationX = Input.GetAxis("Mouse X");
            transform.localScale = new Vector3(3,dist*5,1);
        }
        if (Input.GetMouseButtonUp(0) && sausageControl.isBodyAttached)
        {
            sprRen.enabled = false;
            sausageControl.ApplyForce(sausageControl.holderGO.GetComponent<FixedJoint2D>(), sausageControl.movableGO.GetComponent<Rigidbody2D>());
            Time.timeScale = 1f;
            timeScale = Time.timeScale;
        }
    }
}
