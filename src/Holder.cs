/*
 * Grabs a sausage part that touches this holder. It zeroes all five part velocities, pins the part
 * with this object's FixedJoint2D, and records the caught part, the holder and the end to launch
 * from in SausageControl. SausageControl.isBodyAttached gates grabbing, so only one holder holds
 * the sausage until ApplyForce releases it.
 */
using UnityEngine;

public class Holder : MonoBehaviour {

    private SausageControl sausageControl;
    public Collider2D thiscollider;
    public FixedJoint2D fixedJoint2D;
    public Rigidbody2D rb2D;
	// Use this for initialization
	void Start () {
        sausageControl = FindObjectOfType<SausageControl>();
        thiscollider = GetComponent<Collider2D>();
        fixedJoint2D = GetComponent<FixedJoint2D>();
        rb2D = GetComponent<Rigidbody2D>();	
	}
	
    void OnCollisionEnter2D(Collision2D collision) {
        // While the sausage is already held, contacts with other holders are ignored.
        if (collision.gameObject.name.Contains("part") && !sausageControl.isBodyAttached) {
            Collision(collision);
        }
    }
    void Collision(Collision2D col ) {
        ResetingVelocity();
        // Holders tagged Static make the caught part kinematic, so it stops responding to forces
        // until ApplyForce sets it back to dynamic.
        if (gameObject.tag.Contains("Static")) {
            col.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        } 
        fixedJoint2D.connectedBody = col.gameObject.GetComponent<Rigidbody2D>();
        sausageControl.attachedGO = col.gameObject;

        // The launched end is the end opposite the caught part; a middle part defaults to tempRB5.
        if (col.gameObject.name == "part-1") {
            sausageControl.movableGO = sausageControl.tempRB5.gameObject;
        }else if(col.gameObject.name == "part-5") {
            sausageControl.movableGO = sausageControl.tempRB1.gameObject;
        }else {
            sausageControl.movableGO = sausageControl.tempRB5.gameObject;
        }
        // Collision between the holder and the caught part is switched off; SausageControl
        // switches it back on 0.02 seconds after launch.
        Physics2D.IgnoreCollision(thiscollider,col.gameObject.GetComponent<Collider2D>(), true);
        sausageControl.holderGO = this.gameObject;
        sausageControl.isBodyAttached = true;
    }

    void ResetingVelocity() {

        sausageControl.tempRB1.velocity = Vector2.zero;
        sausageControl.tempRB2.velocity = Vector2.zero;
        sausageControl.tempRB3.velocity = Vector2.zero;
        sausageControl.tempRB4.velocity = Vector2.zero;
        sausageControl.tempRB5.velocity = Vector2.zero;

        sausageControl.tempRB1.angularVelocity = 0;
        sausageControl.tempRB2.angularVelocity = 0;
        sausageControl.tempRB3.angularVelocity = 0;
        sausageControl.tempRB4.angularVelocity = 0;
        sausageControl.tempRB5.angularVelocity = 0;
    }
    void IgnoreAllCollisionWithSausage() {
        for (int x = 0; x < sausageControl.transform.childCount; x++) {
            if (sausageControl.transform.GetChild(x).name.Contains("part")) {
                Physics2D.IgnoreCollision(thiscollider, sausageControl.transform.GetChild(x).GetComponent<Collider2D>(), true);
            }
        }
    }
}
