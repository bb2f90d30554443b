// Stand-in for the core framework's effect affection kind.
namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// Whether an effect helps, harms or neither.
    /// </summary>
    public enum AffectionType
    {
        Buff,
        Debuff,
        Neutral
    }
}
