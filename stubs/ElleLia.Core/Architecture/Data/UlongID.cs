// Stand-in for the studio framework's 64-bit ID value type made of two 32-bit halves.
using System;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// 64-bit ID compared by value; <see cref="Uint1"/> is the low half, <see cref="Uint2"/> the high half.
    /// </summary>
    [Serializable]
    public struct UlongID : IEquatable<UlongID>
    {
        /// <summary>
        /// Raw value (settable so serializers can round-trip it).
        /// </summary>
        public ulong Value { get; set; }

        /// <summary>
        /// Low 32 bits.
        /// </summary>
        public uint Uint1 => (uint)(Value & 0xFFFFFFFFul);

        /// <summary>
        /// High 32 bits.
        /// </summary>
        public uint Uint2 => (uint)(Value >> 32);

        public UlongID(ulong p_value)
        {
            Value = p_value;
        }

        /// <summary>
        /// The value as 16 hexadecimal digits.
        /// </summary>
        public string ToHex() => Value.ToString("X16");

        public bool Equals(UlongID p_other) => Value == p_other.Value;

        public override bool Equals(object p_other) => p_other is UlongID l_id && Equals(l_id);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => ToHex();

        public static bool operator ==(UlongID p_left, UlongID p_right) => p_left.Equals(p_right);

        public static bool operator !=(UlongID p_left, UlongID p_right) => !p_left.Equals(p_right);
    }
}
