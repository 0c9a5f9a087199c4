/*
 * Ends a level when a sausage part enters this trigger. It shows the level-complete panel, spawns
 * a particle effect, nudges and zooms the camera, starts the camera's slow-motion, plays a finish
 * sound and calls Service for vibration and ads. Start looks up each reference only once, so those
 * objects must already exist in the scene when it loads.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {

    private Service service;

    private UICanvas uiCanvas;
    private XCameraFollow camFollow;
    public GameObject particleEffect;
    private SausageControl sausageControl;



    private Camera cam;
    private AudioClip finishaudioclip;
    // Use this for initialization
    private void Start()
    {
        finishaudioclip = Resources.Load<AudioClip>("finish");
        uiCanvas = FindObjectOfType<UICanvas>();
        camFollow = FindObjectOfType<XCameraFollow>();
        sausageControl = FindObjectOfType<SausageControl>();
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        service = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Service>();
    }

    void OnTriggerEnter2D(Collider2D collision) {
        // The panel's active state also serves as a once-only guard, so later part contacts do
        // nothing.
        if (collision.name.Contains("part") && !uiCanvas.levelComplete.activeInHierarchy) {
            uiCanvas.levelComplete.SetActive(true);
            GameObject particle = Instantiate(particleEffect);
            particle.transform.position = new Vector3(transform.position.x - 2f, transform.position.y - 4f, transform.position.z);
            particle.transform.eulerAngles = new Vector3(-45, 90, 0);

            camFollow.transform.position = Vector3.MoveTowards(camFollow.transform.position, new Vector3(sausageControl.tempRB3.transform.position.x, camFollow.transform.position.y, camFollow.transform.position.z), 50 * Time.deltaTime) + new Vector3(0.25f,0f,0f);
            // This is a single Lerp step, not a loop: with deltaTime 0.02 the factor is 0.3, so
            // the size shrinks by 0.75 once.
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize,cam.orthographicSize - 2.5f,15f*Time.deltaTime);
            camFollow.isTimeSlowingDown = true;
            AudioSource.PlayClipAtPoint(finishaudioclip, Camera.main.transform.position);
            service.SharkPhone();
            service.CallShowAds();
        }
    } 
	
}
