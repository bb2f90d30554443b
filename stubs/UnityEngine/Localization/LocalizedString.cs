// Stand-in for the localization package's LocalizedString: a table and entry looked up in the selected locale.
using System;
using UnityEngine.Localization.Settings;

namespace UnityEngine.Localization
{
    /// <summary>
    /// Reference to one entry of a string table.
    /// </summary>
    [Serializable]
    public class LocalizedString
    {
        [SerializeField] private string _tableReference;
        [SerializeField] private string _tableEntryReference;

        public LocalizedString()
        {
        }

        public LocalizedString(string p_table, string p_entry)
        {
            _tableReference = p_table;
            _tableEntryReference = p_entry;
        }

        public string GetLocalizedString() => LocalizationSettings.GetString(_tableReference, _tableEntryReference);
    }
}
