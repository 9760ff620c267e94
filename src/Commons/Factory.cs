/*
 * Static helpers that instantiate a prefab with no rotation at a position or at another object's
 * position, optionally scheduling the copy's destruction.
 */
using UnityEngine;

namespace Commons
{
    public class Factory:MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public static GameObject Instantiate(GameObject prefab, GameObject owner, float destroyAfterTime = 0f)
        {
            return Instantiate(prefab, owner.transform.position, destroyAfterTime);
        }

        public static GameObject Instantiate(GameObject prefab, Vector3 position, float destroyAfterTime = 0f)
        {
            var instance = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
            
            // Zero or a negative time keeps the instance alive; otherwise Unity destroys it after
            // that many seconds.
            if (destroyAfterTime > 0)
            {
                Object.Destroy(instance, destroyAfterTime);
            }
            return instance;
        }

    }
}
