// Stand-in for the engine's inspector attributes: markers only (SerializeField is read by the serialization fill).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a non-public field as serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Editor menu entry for creating an asset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }

    /// <summary>
    /// Inspector slider range.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float p_min, float p_max)
        {
            min = p_min;
            max = p_max;
        }
    }

    /// <summary>
    /// Inspector tooltip.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string p_tooltip) => tooltip = p_tooltip;
    }

    /// <summary>
    /// Declares a component the class needs on its GameObject (not enforced).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type p_type) => m_Type0 = p_type;
    }
}
