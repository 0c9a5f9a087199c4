/* Stand-in for BLINDED_AM_ME.MeshCut: no mesh is cut (so there is no cap face for capMaterial);
 * the victim's renderer bounds are split at the anchor point along the plane normal's dominant
 * axis. The victim keeps the lower side, a new object placed as the victim the upper side. */
using UnityEngine;

namespace BLINDED_AM_ME
{
    public static class MeshCut
    {
        public static GameObject[] Cut(GameObject victim, Vector3 anchorPoint, Vector3 normal, Material capMaterial)
        {
            float x = Mathf.Abs(normal.x), y = Mathf.Abs(normal.y), z = Mathf.Abs(normal.z);
            Vector3 axis = x >= y && x >= z ? Vector3.right : y >= z ? Vector3.up : Vector3.forward;
            MeshRenderer left = victim.GetComponent<MeshRenderer>();
            Vector3 min = left.bounds.min, max = left.bounds.max;
            float cut = Mathf.Clamp(Vector3.Dot(anchorPoint, axis), Vector3.Dot(min, axis), Vector3.Dot(max, axis));

            var piece = new GameObject(victim.name);
            piece.transform.position = victim.transform.position;
            piece.transform.rotation = victim.transform.rotation;
            piece.transform.localScale = victim.transform.localScale;
            MeshRenderer right = piece.AddComponent<MeshRenderer>();
            right.sharedMaterial = left.sharedMaterial;

            Vector3 lowMax = max - axis * (Vector3.Dot(max, axis) - cut), highMin = min + axis * (cut - Vector3.Dot(min, axis));
            left.bounds = new Bounds((min + lowMax) / 2, lowMax - min);
            right.bounds = new Bounds((highMin + max) / 2, max - highMin);
            return new[] { victim, piece };
        }
    }
}
