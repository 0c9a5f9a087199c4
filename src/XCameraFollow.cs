/*
 * Moves the camera along x with the middle sausage part and picks a random background from the
 * first four sprites. When isTimeSlowingDown is set, Update slows time and follows the part with a
 * fixed 0.25 offset. Otherwise LateUpdate follows the part with offSet.x.
 */
using UnityEngine;

public class XCameraFollow : MonoBehaviour {

    public Transform player;
    public Vector3 offSet;
    public float time = 1;
    public bool isTimeSlowingDown;
    public Sprite[] bg;
    public SpriteRenderer bgSprRen;

    private SausageControl sausageControl;

    void Awake ()
    {
        gameObject.AddComponent<Service>();
    }

    // Use this for initialization
    void Start () {
        sausageControl = FindObjectOfType<SausageControl>();
        player = GameObject.Find("part-3").transform;
        transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z) + offSet;
        bgSprRen = transform.GetChild(0).GetComponent<SpriteRenderer>();
        int i = Random.Range(0, 4);
        bgSprRen.sprite = bg[i];
    }
	
	// Update is called once per frame
	void Update () {
        if (isTimeSlowingDown && time > 0.1f) {
            // The time scale falls by 1.2 per second of scaled time, starting from 1; once it
            // reaches 0.1 or less, the next frame sets it back to 1.
            time -= 1.2f * Time.deltaTime;
            Time.timeScale = time;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.position.x,transform.position.y,transform.position.z),5) + new Vector3(0.25f, 0f, 0f);
        }else if (isTimeSlowingDown) {
            Time.timeScale = 1f;
        }
    }
    void LateUpdate()
    {
        if (!isTimeSlowingDown)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.position.x, transform.position.y, transform.position.z),5) + new Vector3(offSet.x, 0f, 0f);
        }
    }
}
