// Stand-in for the core framework's effect parameters interface.
namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// Parameters of an effect; each added effect gets its own copy.
    /// </summary>
    public interface IEffectParameters
    {
        IEffectParameters Copy();
    }
}
