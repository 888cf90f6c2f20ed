// Stand-in for the Unity engine (its attributes, UnityException).
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
