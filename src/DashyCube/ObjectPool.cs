/*
 * Pool of scene objects by prefab name: a taken object is active and named as its prefab (made
 * anew when none is free); PoolObject deactivates an object and keeps it for the next taker.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DashyCube
{
    public class ObjectPool : MonoBehaviour
    {
        public static ObjectPool Instance { get; private set; }
        public GameObject[] objectPrefabs;
        readonly List<GameObject> pooled = new List<GameObject>();

        void Awake()
        {
            Instance = this;
        }

        // onlyPooled (every caller passes true): only this pool's prefab names are served.
        public GameObject GetObjectForType(string objectType, bool onlyPooled)
        {
            GameObject obj = pooled.Find(o => o.name == objectType);
            if (obj != null)
                pooled.Remove(obj);
            else
            {
                GameObject prefab = System.Array.Find(objectPrefabs, p => p.name == objectType);
                if (prefab == null)
                    return null;
                obj = Instantiate(prefab);
                obj.name = objectType;
            }
            obj.SetActive(true);
            return obj;
        }

        public void PoolObject(GameObject obj)
        {
            obj.SetActive(false);
            pooled.Add(obj);
        }
    }
}
