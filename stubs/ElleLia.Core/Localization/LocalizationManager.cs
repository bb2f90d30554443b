// Stand-in for the studio framework's static localization helper.
using UnityEngine.Localization.Settings;

namespace ElleLia.Core.Localization
{
    /// <summary>
    /// Reads strings of the selected locale.
    /// </summary>
    public static class LocalizationManager
    {
        public static string GetLocalizedText(string p_table, string p_key)
        {
            return LocalizationSettings.GetString(p_table, p_key);
        }
    }
}
