// Stand-in for the core framework's type-to-register map: pairs a type name with its register definition.
using System;
using UnityEngine;

namespace ElleLia.Core.Save.Data
{
    /// <summary>
    /// Maps types deriving from <typeparamref name="T"/> to register definitions and back.
    /// </summary>
    [Serializable]
    public class TypesRegistersData<T>
    {
        /// <summary>
        /// One type (assembly-qualified or full name) and its register definition.
        /// </summary>
        [Serializable]
        public class TypeRegisterPair
        {
            public string TypeName;
            public RegisterDefinitionSO Definition;
        }

        [SerializeField] private TypeRegisterPair[] _pairs = Array.Empty<TypeRegisterPair>();

        public RegisterDefinitionSO GetRegisterByType(Type p_type)
        {
            foreach (TypeRegisterPair l_pair in _pairs)
            {
                if (l_pair.TypeName == p_type.AssemblyQualifiedName || l_pair.TypeName == p_type.FullName)
                {
                    return l_pair.Definition;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the type whose definition has the same GUID as <paramref name="p_definition"/>.
        /// </summary>
        public Type GetTypeByRegister(RegisterDefinitionSO p_definition)
        {
            foreach (TypeRegisterPair l_pair in _pairs)
            {
                if (l_pair.Definition != null && l_pair.Definition.Guid == p_definition.Guid)
                {
                    return ResolveType(l_pair.TypeName);
                }
            }

            return null;
        }

        public void Add(Type p_type, RegisterDefinitionSO p_definition)
        {
            Array.Resize(ref _pairs, _pairs.Length + 1);
            _pairs[^1] = new TypeRegisterPair { TypeName = p_type.AssemblyQualifiedName, Definition = p_definition };
        }

        private static Type ResolveType(string p_name)
        {
            Type l_type = Type.GetType(p_name);
            if (l_type != null)
            {
                return l_type;
            }

            foreach (System.Reflection.Assembly l_assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                l_type = l_assembly.GetType(p_name);
                if (l_type != null)
                {
                    return l_type;
                }
            }

            return null;
        }
    }
}
