// Stand-in for the SDK settings asset UnityStoreProductsSettings: nothing read from it.
using UnityEngine;

namespace DraneTro.Purchasing.Unity
{
    public class UnityStoreProductsSettings : ScriptableObject
    {
    }
}
