// Stand-in for the core framework's save register definition asset: names a register kind by its GUID.
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.Core.Save.Data
{
    /// <summary>
    /// Definition of a save register, identified by its GUID.
    /// </summary>
    public class RegisterDefinitionSO : ScriptableObject
    {
        private static readonly Dictionary<string, RegisterDefinitionSO> _byGuid = new Dictionary<string, RegisterDefinitionSO>();

        [SerializeField] private string _guid;

        public string Guid => _guid;

        /// <summary>
        /// Returns the one cached definition made for a GUID (created on first use).
        /// </summary>
        internal static RegisterDefinitionSO Get(string p_guid)
        {
            if (!_byGuid.TryGetValue(p_guid, out RegisterDefinitionSO l_definition))
            {
                l_definition = CreateInstance<RegisterDefinitionSO>();
                l_definition._guid = p_guid;
                l_definition.name = p_guid;
                _byGuid.Add(p_guid, l_definition);
            }

            return l_definition;
        }
    }
}
