// Stand-in for the Unity engine (its attributes, UnityException).
using System;

namespace UnityEngine;

public sealed class SerializeField : Attribute { }

public sealed class HideInInspector : Attribute { }

public sealed class DisallowMultipleComponent : Attribute { }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }

public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines = 3) { } }

public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines = 3, int maxLines = 3) { } }

public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal readonly Type[] m_types;

    public RequireComponent(Type requiredComponent) { m_types = new[] { requiredComponent }; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_types = new[] { requiredComponent, requiredComponent2 }; }
}

public class UnityException : Exception
{
    public UnityException() { }
    public UnityException(string message) : base(message) { }
}
