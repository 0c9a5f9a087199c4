/*
 * Base of the power-up pickups: finds the player on first use; while isFixed, the items the
 * power-up spawned ride at the player's position plus posItem.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DashyCube
{
    public class PowerUpController : MonoBehaviour
    {
        public float Duration = 5f;
        protected bool isFixed, IsFollow;
        protected Vector2 posItem;
        protected List<GameObject> itemList = new List<GameObject>();
        PlayerController player;

        protected PlayerController playerController
        {
            get
            {
                if (player == null)
                    player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
                return player;
            }
        }

        void Update()
        {
            if (isFixed)
            {
                foreach (GameObject item in itemList)
                    item.transform.position = playerController.transform.position + (Vector3)posItem;
            }
        }
    }
}
