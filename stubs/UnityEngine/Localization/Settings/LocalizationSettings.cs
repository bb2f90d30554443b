// Stand-in for the localization package's settings: the selected locale and the string table file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Localization.Settings
{
    /// <summary>
    /// Selected locale and string lookup from Localization/strings.tsv next to the program
    /// (header "table, key, locale codes..." then one tab-separated entry per line).
    /// </summary>
    public static class LocalizationSettings
    {
        private static string _selectedLocale = "en";
        private static Dictionary<string, string[]> _entries;
        private static Dictionary<string, int> _localeColumns;

        /// <summary>
        /// Raised with the new locale code when the selected locale changes.
        /// </summary>
        public static event Action<string> SelectedLocaleChanged;

        /// <summary>
        /// Locale code, "en" by default.
        /// </summary>
        public static string SelectedLocale
        {
            get => _selectedLocale;
            set
            {
                if (value != _selectedLocale)
                {
                    _selectedLocale = value;
                    SelectedLocaleChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// The entry in the selected locale, or "table/key" when it is missing.
        /// </summary>
        public static string GetString(string p_table, string p_key)
        {
            if (_entries == null)
            {
                Load();
            }
            string l_id = p_table + "/" + p_key;
            if (_entries.TryGetValue(l_id, out string[] l_row) && _localeColumns.TryGetValue(_selectedLocale, out int l_column)
                && l_column < l_row.Length && l_row[l_column].Length > 0)
            {
                return l_row[l_column];
            }
            return l_id;
        }

        private static void Load()
        {
            _entries = new Dictionary<string, string[]>();
            _localeColumns = new Dictionary<string, int>();
            string l_path = Path.Combine(AppContext.BaseDirectory, "Localization", "strings.tsv");
            if (!File.Exists(l_path))
            {
                return;
            }
            string[] l_lines = File.ReadAllLines(l_path);
            string[] l_header = l_lines.Length > 0 ? l_lines[0].Split('\t') : new string[0];
            for (int l_i = 2; l_i < l_header.Length; l_i++)
            {
                _localeColumns[l_header[l_i].Trim()] = l_i;
            }
            for (int l_i = 1; l_i < l_lines.Length; l_i++)
            {
                string[] l_row = l_lines[l_i].Split('\t');
                if (l_row.Length >= 2)
                {
                    _entries[l_row[0] + "/" + l_row[1]] = l_row;
                }
            }
        }
    }
}
