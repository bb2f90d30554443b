// Stand-in for the studio framework's database registry.
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Finds database assets by type.
    /// </summary>
    public interface IDatabasesContainer
    {
        T GetElement<T>(bool p_required = true) where T : ScriptableObject;
    }
}
