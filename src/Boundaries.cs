/*
 * Reloads the active scene when a sausage part hits this collider, unless SausageControl has
 * already marked the level completed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boundaries : MonoBehaviour {
    private SausageControl sausageControl;

	void Start () {
        sausageControl = FindObjectOfType<SausageControl>();
	}
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.name.Contains("part") && !sausageControl.levelCompleted) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
