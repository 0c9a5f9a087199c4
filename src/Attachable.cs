/*
 * Freezes any touching object whose name contains "part" in place, but only while SausageControl
 * reports nothing attached. It then records that part, the opposite movable end and this holder in
 * SausageControl, and sets isBodyAttached so no further part can attach.
 */
using UnityEngine;

public class Attachable : MonoBehaviour {
    private SausageControl sausageControl;
    public Collider2D thiscollider;

    void Start () {
        sausageControl = FindObjectOfType<SausageControl> ();
        thiscollider = GetComponent<Collider2D> ();
    }

    void OnCollisionEnter2D (Collision2D other) {
        if (other.gameObject.name.Contains ("part") && !sausageControl.isBodyAttached) {
            Collision (other);
        }
    }

    private void Collision (Collision2D other) {
        other.gameObject.GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Static;
        sausageControl.attachedGO = other.gameObject;
        // The opposite end stays movable: part-1 hands control to tempRB5, part-5 to tempRB1, and
        // any other part falls back to tempRB5.
        if (other.gameObject.name == "part-1") { //添加两个判定另外一边的rb
            sausageControl.movableGO = sausageControl.tempRB5.gameObject;
        } else if (other.gameObject.name == "part-5") {
            sausageControl.movableGO = sausageControl.tempRB1.gameObject;
        } else {
            sausageControl.movableGO = sausageControl.tempRB5.gameObject;
        }
        sausageControl.holderGO = gameObject;
        // Collisions between this holder and the frozen part are switched off.
        Physics2D.IgnoreCollision (thiscollider, other.gameObject.GetComponent<Collider2D> (), true);
        sausageControl.isBodyAttached = true;

    }
}
