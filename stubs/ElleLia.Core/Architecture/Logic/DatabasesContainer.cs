// Stand-in for the studio framework's database registry of the project.
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// The project's database assets, found by type.
    /// </summary>
    internal class DatabasesContainer : IDatabasesContainer
    {
        private readonly ScriptableObject[] _databases;

        public DatabasesContainer(ScriptableObject[] p_databases)
        {
            _databases = p_databases ?? new ScriptableObject[0];
        }

        public T GetElement<T>(bool p_required = true) where T : ScriptableObject
        {
            foreach (ScriptableObject l_database in _databases)
            {
                if (l_database is T l_found)
                {
                    return l_found;
                }
            }

            if (p_required)
            {
                Debug.LogError($"No database of type {typeof(T).Name}!");
            }

            return null;
        }
    }
}
