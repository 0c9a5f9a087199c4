/*
 * Moves a pooled stone up and down between heights 0.5 and 5 at speedVer units per second. It
 * starts in a random direction each time it is enabled and goes back to the pool once the player
 * is more than 6 units past it. When the player touches its trigger it jitters within 0.1 units
 * for 0.15 seconds, then returns to where the jitter began.
 */
using System.Collections;
using UnityEngine;

namespace DashyCube
{
    public class FloatStoneController : MonoBehaviour
    {
        [SerializeField]
        private float speedVer = 3f;
        Vector3 dirVer;
        PlayerController playerController;
        Vector3 originalPos;
        float shakeDuration = 0.15f;
        const float maxY = 5f, minY = 0.5f;
        private const float rangeOut = 6f;
        /// <summary>
        /// isUp keeps a bound from flipping the direction again while the stone is still past it.
        /// </summary>
        private bool isUp = false;

        void Start()
        {
            playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        }

        private void OnEnable()
        {
            int newDir = Random.Range(0, 2);
            if (newDir == 0)
            {
                dirVer = Vector3.up;
                isUp = true;
            }
            else
            {
                dirVer = Vector3.down;
                isUp = false;
            }
        }

        void Update()
        {
            transform.Translate(dirVer * Time.deltaTime * speedVer);
            if (transform.position.y >= maxY && isUp == true)
            {
                dirVer = Vector3.down;
                isUp = false;
            }
            if (transform.position.y < minY & isUp == false)
            {
                dirVer = Vector3.up;
                isUp = true;
            }

            // In case player can't draw it to return pool
            if (playerController.transform.position.x - transform.position.x > rangeOut)
                ObjectPool.Instance.PoolObject(transform.gameObject);
        }

        IEnumerator Shake()
        {
            originalPos = transform.position;
            float currentShakeDuration = shakeDuration;
            while (currentShakeDuration > 0f)
            {
                // Setting the position from originalPos each frame holds the stone in place while
                // it shakes.
                transform.position = originalPos + (Random.insideUnitSphere * 0.1f);
                currentShakeDuration -= Time.deltaTime;
                yield return null;
            }
            transform.position = originalPos;
        }

        public void DoShake()
        {
            StartCoroutine(Shake());
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag.Equals("Player"))
                DoShake();
        }
    }
}
