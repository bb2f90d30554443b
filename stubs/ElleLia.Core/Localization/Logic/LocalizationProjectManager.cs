// Stand-in for the studio framework's localization manager.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine.Localization.Settings;

namespace ElleLia.Core.Localization.Logic
{
    /// <summary>
    /// Reads strings of the selected locale from the string table.
    /// </summary>
    public class LocalizationProjectManager : LogicManager<IProjectContainer>, ILocalizationProjectManager
    {
        public LocalizationProjectManager(IProjectContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        public string GetLocalizedText(string p_table, string p_key)
        {
            return LocalizationSettings.GetString(p_table, p_key);
        }
    }
}
