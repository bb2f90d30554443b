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
        private readonly ElementCollection _databases = new ElementCollection();

        public DatabasesContainer(ScriptableObject[] p_databases)
        {
            foreach (ScriptableObject l_database in p_databases ?? new ScriptableObject[0])
            {
                _databases.Add(l_database);
            }
        }

        public T GetElement<T>(bool p_required = true) where T : ScriptableObject => _databases.Get<T>(p_required, "project databases");
    }
}
