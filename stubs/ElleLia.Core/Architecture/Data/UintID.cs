// Stand-in for the studio framework's 32-bit ID value type.
using System;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// 32-bit ID compared by value; usable as a dictionary key.
    /// </summary>
    [Serializable]
    public struct UintID : IEquatable<UintID>
    {
        /// <summary>
        /// Raw value (settable so serializers can round-trip it).
        /// </summary>
        public uint Value { get; set; }

        public UintID(uint p_value)
        {
            Value = p_value;
        }

        public bool Equals(UintID p_other) => Value == p_other.Value;

        public override bool Equals(object p_other) => p_other is UintID l_id && Equals(l_id);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value.ToString();

        public static bool operator ==(UintID p_left, UintID p_right) => p_left.Equals(p_right);

        public static bool operator !=(UintID p_left, UintID p_right) => !p_left.Equals(p_right);
    }
}
