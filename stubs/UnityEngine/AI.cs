/*
 * Stand-in for Unity's navigation: a NavMeshAgent walks its object straight to its destination at
 * its speed, facing where it goes; the whole world counts as nav mesh.
 */
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3 target;
        bool hasPath;

        public Vector3 destination { get => target; set => SetDestination(value); }

        public bool SetDestination(Vector3 point)
        {
            target = point;
            hasPath = true;
            return true;
        }

        void Update()
        {
            Vector3 to = target - transform.position;
            if (!hasPath || to.magnitude <= speed * Time.deltaTime)
            {
                if (hasPath) transform.position = target;
                hasPath = false;
                velocity = Vector3.zero;
                return;
            }
            velocity = to.normalized * speed;
            transform.position += velocity * Time.deltaTime;
            if (to.x != 0f || to.z != 0f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
        }

        void OnDisable() => velocity = Vector3.zero;
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        /// <summary>
        /// maxDistance and areaMask are ignored and the answer is always true; Unity returns false
        /// when no nav mesh point lies within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
