/*
 * A concrete, serializable subclass of UnityEvent with one bool argument.
 */
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityBoolEvent : UnityEvent<bool>
    {
    }
}
