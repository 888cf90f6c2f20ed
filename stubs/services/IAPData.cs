// Stand-in for the Unity IAP catalog from the "iap" config: nothing read from it.
using System;

namespace DraneTro.Purchasing.Unity
{
    [Serializable]
    public class IAPData
    {
    }
}
