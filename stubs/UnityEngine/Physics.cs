/*
 * Stand-in for Unity's physics, plain: rigidbodies keep a velocity and move their object by it each
 * fixed step (no gravity, no solver); colliders have world bounds from their transform; Raycast hits
 * the nearest of those bounds. Contacts and triggers come from the host through SendMessage.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

        void FixedUpdate()
        {
            if (!isKinematic) transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f;
        public RigidbodyType2D bodyType;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }

        // Kinematic bodies move by their velocity too; static ones stay.
        void FixedUpdate()
        {
            if (bodyType == RigidbodyType2D.Static) return;
            transform.position += (Vector3)velocity * Time.fixedDeltaTime;
            transform.rotation = Quaternion.Euler(0, 0, angularVelocity * Time.fixedDeltaTime) * transform.rotation;
        }
    }

    // World bounds: an axis-aligned box at the transform's position, sized by its lossy scale.
    public class Collider : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// With a non-uniform scale this box stretches per axis in this stub; Unity keeps a true
        /// sphere, scaling the radius by the largest absolute component of the lossy scale.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, transform.lossyScale * (2f * radius));
    }

    public class Collider2D : Behaviour { }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
        public Transform transform => gameObject.transform;
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;
        public Collision2D(GameObject other) => gameObject = other;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // Slab test against each enabled collider's bounds; a ray starting inside a collider skips it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                Bounds b = c.bounds;
                float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1f;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near >= 0f && near <= far && near < best)
                {
                    best = near;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D() => Engine.OnReset += ignored.Clear;

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add((a, b));
                ignored.Add((b, a));
            }
            else
            {
                ignored.Remove((a, b));
                ignored.Remove((b, a));
            }
        }

        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b));
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class FixedJoint2D : Joint2D { }

    public struct JointMotor2D
    {
        public float motorSpeed, maxMotorTorque;
    }

    public class HingeJoint2D : Joint2D
    {
        public bool useMotor;
        public JointMotor2D motor;
    }
}
