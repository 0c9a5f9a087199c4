/*
 * Holds the shared state of the five-part sausage: its part bodies, which holder and part are
 * joined, which end gets launched, and flags for attachment and level completion. Holder fills in
 * that state on a catch, and SausageDirect calls ApplyForce on release. LateUpdate caps every
 * child body's linear and angular speed each frame.
 */
using UnityEngine;

public class SausageControl : MonoBehaviour {

    public Rigidbody2D tempRB1;
    public Rigidbody2D tempRB2;
    public Rigidbody2D tempRB3;
    public Rigidbody2D tempRB4;
    public Rigidbody2D tempRB5;
    public GameObject attachedGO;
    public GameObject movableGO;
    public GameObject anchorGO;
    public GameObject holderGO;
    public float speed;
    /// <summary>
    /// This is a squared speed cap; 90 gives a top speed of about 9.49 units per second.
    /// </summary>
    public float sqrmaxSpeed;
    public float maxAngularSpeed;
    public bool isBodyAttached;
    public bool gameStarted;
    public bool levelCompleted;
    Transform sausageAnchor;

    // Use this for initialization
    void Start () {
        GettingRef();
	}
    void GettingRef() {
        tempRB1 = transform.Find("part-1").GetComponent<Rigidbody2D>();
        tempRB2 = transform.Find("part-2").GetComponent<Rigidbody2D>();
        tempRB3 = transform.Find("part-3").GetComponent<Rigidbody2D>();
        tempRB4 = transform.Find("part-4").GetComponent<Rigidbody2D>();
        tempRB5 = transform.Find("part-5").GetComponent<Rigidbody2D>();
        sausageAnchor = FindObjectOfType<SausageDirect>().transform;
        anchorGO = FindObjectOfType<SausageDirect>().gameObject;
        // The aim indicator is reparented to part-5, so it travels with that end.
        anchorGO.transform.parent = tempRB5.transform;
        sqrmaxSpeed = 90f;
        maxAngularSpeed = 300f;
        

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.P)) {
            Debug.Break();
        }
    }
    void LateUpdate() {
        // Every child must have a Rigidbody2D, or GetComponent returns null and this loop throws.
        for (int i=0;i<transform.childCount;i++) {
            if(transform.GetChild(i).GetComponent<Rigidbody2D>().velocity.sqrMagnitude > sqrmaxSpeed) {
                transform.GetChild(i).GetComponent<Rigidbody2D>().velocity = Vector2.ClampMagnitude(transform.GetChild(i).GetComponent<Rigidbody2D>().velocity, Mathf.Sqrt(sqrmaxSpeed));
            }
            if (transform.GetChild(i).GetComponent<Rigidbody2D>().angularVelocity > maxAngularSpeed) {
                transform.GetChild(i).GetComponent<Rigidbody2D>().angularVelocity = maxAngularSpeed;
            } else if(transform.GetChild(i).GetComponent<Rigidbody2D>().angularVelocity < -maxAngularSpeed) {
                transform.GetChild(i).GetComponent<Rigidbody2D>().angularVelocity = -maxAngularSpeed;
            }
        }

    }
    public void ApplyForce(FixedJoint2D fixedJoint2d, Rigidbody2D ToApplyForce) {
        isBodyAttached = false;
        fixedJoint2d.connectedBody = null;
        // The impulse follows the indicator's up direction, is scaled by speed, and is applied to
        // the movable end.
        ToApplyForce.AddForce(sausageAnchor.up * speed,ForceMode2D.Impulse);
        attachedGO.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        // After 0.02 seconds the holder and the attached part collide again, because the invoked
        // method passes false.
        Invoke("IgnoreAllCollisionWithSausage", 0.02f);
    }
    void IgnoreAllCollisionWithSausage() {
        Physics2D.IgnoreCollision(holderGO.GetComponent<Collider2D>(), attachedGO.GetComponent<Collider2D>(), false);
    }
}
