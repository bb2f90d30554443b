using ElleLia.Core.Architecture;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Database of all item schemes.
    /// </summary>
    [CreateAssetMenu(menuName = "Databases/Items")]
    public class ItemsDatabaseSO : DatabaseSO<ItemSchemeSO>
    {
        /// <summary>
        /// Creates an item from its ID: the low 32 bits are the scheme's element ID, the high ones the variant.
        /// Returns null when no scheme has that ID.
        /// </summary>
        public Item CreateEntityInstance(ISceneContainer p_scene, UlongID p_id, string p_guid = "")
        {
            ItemSchemeSO l_scheme = GetElementByID(p_id.Uint1);
            return l_scheme != null ? l_scheme.CreateEntityInstance(p_scene, p_id.Uint2, p_guid) : null;
        }
    }
}
