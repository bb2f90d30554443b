using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Category an item belongs to (food, weapons...).
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/Items/Item Category")]
    public class ItemCategorySO : ScriptableObject
    {
        public LocalizedString Name;
    }
}
