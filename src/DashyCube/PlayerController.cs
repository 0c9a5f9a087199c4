/*
 * The player (tagged "Player"): a tap dashes it to the next x of MileStoneList, never left of
 * LimitLeft. Touching an obstacle (a part named as the manager's obstacles and sheets) kills it and
 * raises PlayerDied once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DashyCube
{
    public class PlayerController : MonoBehaviour
    {
        public static event Action PlayerDied;
        static readonly string[] obstacles = { "Stone", "StoneColumn", "BarGroup", "FloatStone", "ShortSheet", "LongSheet" };

        public List<float> MileStoneList = new List<float>();
        public List<Transform> TargetList = new List<Transform>();
        public float LimitLeft = float.MinValue;
        public float speed = 10f;
        public bool IsGlasses, IsMagnet, IsDie;
        bool isDash;

        void Update()
        {
            if (IsDie)
                return;
            if (Input.GetMouseButtonDown(0))
                isDash = true;

            Vector3 pos = transform.position;
            if (isDash && MileStoneList.Count > 0)
            {
                pos.x = Mathf.MoveTowards(pos.x, MileStoneList[0], speed * Time.deltaTime);
                // The milestone is reached: drop it and wait for the next tap.
                if (pos.x == MileStoneList[0])
                {
                    MileStoneList.RemoveAt(0);
                    isDash = false;
                }
            }
            pos.x = Mathf.Max(pos.x, LimitLeft);
            transform.position = pos;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (IsDie || Array.IndexOf(obstacles, other.transform.root.name) < 0)
                return;
            IsDie = true;
            PlayerDied?.Invoke();
        }
    }
}
