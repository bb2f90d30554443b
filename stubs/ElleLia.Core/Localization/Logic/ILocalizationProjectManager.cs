// Stand-in for the studio framework's localization manager interface.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Localization.Logic
{
    /// <summary>
    /// Reads strings of the selected locale.
    /// </summary>
    public interface ILocalizationProjectManager : ILogicManager<IProjectContainer>
    {
        string GetLocalizedText(string p_table, string p_key);
    }
}
