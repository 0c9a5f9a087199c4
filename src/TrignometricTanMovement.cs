/*
 * Moves the local position along tangent curves from where the object started, recomputed each
 * frame from Time.timeSinceLevelLoad.
 */
using UnityEngine;

public class TrignometricTanMovement : MonoBehaviour
{
        public Vector3 Distance;
        public Vector3 MovementFrequency;

        private Vector3 Moveposition;
        private Vector3 startPosition;

        public bool circular;
       
        // Start is called before the first frame update
        void Start()
        {
            startPosition = transform.localPosition;
        }

        // Update is called once per frame
        void Update()
        {
            // Each axis repeats every π / frequency seconds, and its offset grows without limit as
            // the argument nears π/2. A frequency of zero keeps that axis at its start.
            Moveposition.x = startPosition.x + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.x) * Distance.x;
            // Both branches use the same formula, so circular does not change the result.
            if (circular)
            {
                Moveposition.y = startPosition.y + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
            }
            else
            {
                Moveposition.y = startPosition.y + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.y) * Distance.y;
            }
            Moveposition.z = startPosition.z + Mathf.Tan(Time.timeSinceLevelLoad * MovementFrequency.z) * Distance.z;

            transform.localPosition = new Vector3(Moveposition.x, Moveposition.y, Moveposition.z);
        }
}
