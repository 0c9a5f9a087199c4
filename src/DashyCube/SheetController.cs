/*
 * A dropped sheet: falls to posY, then moves up and down between 0.5 and 4.5 if isMove, and after
 * stayTime goes back to the pool with its chain. Going back (disabled) lowers the manager's SheetCount.
 */
using UnityEngine;

namespace DashyCube
{
    public class SheetController : MonoBehaviour
    {
        public float posY;
        public bool isMove;
        public float fallSpeed = 8f, moveSpeed = 2f, stayTime = 3f;
        bool landed;
        float dir = 1f, stay;

        void OnEnable()
        {
            landed = false;
            stay = 0f;
        }

        void Update()
        {
            Vector3 pos = transform.position;
            if (!landed)
            {
                pos.y = Mathf.MoveTowards(pos.y, posY, fallSpeed * Time.deltaTime);
                landed = pos.y == posY;
            }
            else
            {
                stay += Time.deltaTime;
                if (isMove)
                {
                    pos.y += dir * moveSpeed * Time.deltaTime;
                    dir = pos.y > 4.5f ? -1f : pos.y < 0.5f ? 1f : dir;
                }
            }
            transform.position = pos;
            if (stay < stayTime)
                return;
            // The manager parents a still sheet's chain to it: that chain goes back too.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Transform child = transform.GetChild(i);
                if (child.name == "Chain")
                {
                    child.parent = null;
                    ObjectPool.Instance.PoolObject(child.gameObject);
                }
            }
            ObjectPool.Instance.PoolObject(gameObject);
        }

        void OnDisable()
        {
            if (EvveTraGameManager.Instance != null)
                EvveTraGameManager.Instance.SheetCount--;
        }
    }
}
