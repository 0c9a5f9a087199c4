/*
 * A dropped sheet: falls to posY, then moves up and down between 0.5 and 4.5 if isMove. Going
 * back to the pool (disabled) lowers the manager's SheetCount.
 */
using UnityEngine;

namespace DashyCube
{
    public class SheetController : MonoBehaviour
    {
        public float posY;
        public bool isMove;
        public float fallSpeed = 8f, moveSpeed = 2f;
        bool landed;
        float dir = 1f;

        void OnEnable()
        {
            landed = false;
        }

        void Update()
        {
            Vector3 pos = transform.position;
            if (!landed)
            {
                pos.y = Mathf.MoveTowards(pos.y, posY, fallSpeed * Time.deltaTime);
                landed = pos.y == posY;
            }
            else if (isMove)
            {
                pos.y += dir * moveSpeed * Time.deltaTime;
                dir = pos.y > 4.5f ? -1f : pos.y < 0.5f ? 1f : dir;
            }
            transform.position = pos;
        }

        void OnDisable()
        {
            if (EvveTraGameManager.Instance != null)
                EvveTraGameManager.Instance.SheetCount--;
        }
    }
}
