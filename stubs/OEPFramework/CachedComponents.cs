// Stand-in for OEPFramework (CachedComponents): a GameObject's components, looked up once and kept.
using UnityEngine;

namespace OEPFramework
{
    public class CachedComponents
    {
        public Transform transform { get; }

        public CachedComponents(GameObject go)
        {
            transform = go.transform;
        }
    }
}
