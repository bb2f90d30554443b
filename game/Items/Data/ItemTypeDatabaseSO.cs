using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Database of item type definitions.
    /// </summary>
    [CreateAssetMenu(menuName = "Databases/Item Types")]
    public class ItemTypeDatabaseSO : ScriptableObject
    {
    }
}
