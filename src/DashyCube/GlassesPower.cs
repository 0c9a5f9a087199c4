/*
 * When the player touches it, turns on the glasses effect for a timed run: it flags the player,
 * spawns a GlassesLine object near them and starts a coroutine. The coroutine counts up to
 * Duration, stopping early if the player dies. It then pools every spawned item, clears the flag,
 * lowers the manager's power-up count and returns this pickup to the pool.
 */
using System.Collections;
using UnityEngine;

namespace DashyCube
{
    public class GlassesPower : PowerUpController
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag.Equals("Player"))
            {
                // While glasses are already active the pickup is left in place, so timers never
                // overlap.
                if (playerController.IsGlasses == false)
                {
                    SoundManager.Instance.PlaySound(SoundManager.Instance.powerUp, false, true, 1f);

                    playerController.IsGlasses = isFixed = true;
                    IsFollow = false;
                    posItem = new Vector2(0, 0.5f);

                    GameObject glassesLine = ObjectPool.Instance.GetObjectForType("GlassesLine", true);
                    itemList.Add(glassesLine);
                    glassesLine.transform.position = new Vector3(playerController.transform.position.x,
                        playerController.transform.position.y + 0.5f, 0);

                    StartCoroutine(RunPowerUp());
                }
            }
        }

        private IEnumerator RunPowerUp()
        {
            float t = 0f;
            while (t < Duration && playerController.IsDie == false)
            {
                t += Time.deltaTime;
                yield return null;
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                ObjectPool.Instance.PoolObject(itemList[i]);
            }
            itemList.Clear();
            playerController.IsGlasses = false;

            // Balances the PowerCount rise made when the manager spawned this pickup, freeing a
            // slot under powerMax.
            EvveTraGameManager.Instance.PowerCount--;
            ObjectPool.Instance.PoolObject(gameObject);
        }
    }
}
