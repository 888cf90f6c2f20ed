/*
 * A static pool that remembers, by reference, which prefab made each instance it created, and
 * keeps a stack of recycled instances for each prefab. Instantiate reuses the most recently
 * recycled instance that is still alive. It only reparents that instance and does not change its
 * active state. Otherwise it creates a new instance and records its prefab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Unity.Pools
{
    /// <summary>
    /// Recycled instances wait, inactive, until their prefab is instantiated again.
    /// </summary>
    public static class GameObjectPool
    {
        /// <summary>
        /// An instance stays mapped after it is recycled, which lets it be recycled again after it
        /// has been reused.
        /// </summary>
        static readonly Dictionary<GameObject, GameObject> s_prefabs = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// The key is the prefab; reference equality means two prefabs that Unity would call equal
        /// still get separate stacks.
        /// </summary>
        static readonly Dictionary<GameObject, Stack<GameObject>> s_free = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);

        public static GameObject Instantiate(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            Stack<GameObject> free;
            if (s_free.TryGetValue(prefab, out free)) {
                while (free.Count > 0) {
                    var instance = free.Pop();
                    // Unity's bool conversion is false for destroyed objects, so instances
                    // destroyed while they waited are popped and discarded.
                    if (instance) {
                        instance.transform.SetParent(parent, worldPositionStays);
                        return instance;
                    }
                }
            }

            var created = Object.Instantiate(prefab, parent, worldPositionStays);
            s_prefabs[created] = prefab;
            return created;
        }

        /// <summary>
        /// An object the pool did not make is destroyed.
        /// </summary>
        public static void Recycle(GameObject instance, bool worldPositionStays)
        {
            GameObject prefab;
            // Objects this pool did not create are never stacked.
            if (!instance || !s_prefabs.TryGetValue(instance, out prefab)) {
                Object.Destroy(instance);
                return;
            }

            // Recycled instances are deactivated before they are stacked, so they stay inactive
            // while they wait.
            instance.SetActive(false);
            Stack<GameObject> free;
            if (!s_free.TryGetValue(prefab, out free))
                s_free[prefab] = free = new Stack<GameObject>();
            free.Push(instance);
        }
    }
}
