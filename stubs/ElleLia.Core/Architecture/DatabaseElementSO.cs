// Stand-in for the studio framework's database element asset: an asset with a numeric ID.
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture
{
    /// <summary>
    /// Asset stored in a database and found there by its ID.
    /// </summary>
    public abstract class DatabaseElementSO : ScriptableObject
    {
        [SerializeField]
        private uint _elementID = 0u;

        /// <summary>
        /// ID of this element within its database.
        /// </summary>
        public UintID ElementID => new UintID(_elementID);
    }
}
