/*
 * Serializable pairing of a sprite with a heal point count, both editable in the Inspector.
 */
using UnityEngine;

namespace DashyCube
{
    [System.Serializable]
    public struct BossLevel
    {
        [SerializeField]
        public Sprite sprite;
        [SerializeField]
        public int healPoint;
    }
}
