// Stand-in for the studio framework's game time modes.
namespace ElleLia.Core.Time.Data
{
    public enum TimeMode
    {
        Normal,
        Paused,
        Fast
    }
}
