/*
 * Scene-wide inventory asset holding the item scheme used as currency and the effect, with its
 * parameters, tied to being overloaded. It also defines a constant statistic ID for maximum
 * weight.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Identification.Logic;
using ElleLia.VF.Items.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Data
{
    [CreateAssetMenu(menuName = "Configs/Items/Inventory/Inventory Scene Data")]
    public class InventorySceneConfigSO : SerializedScriptableObject
    {
        [SerializeField] private ItemSchemeSO _currencyItemDefinition;
        [SerializeField] private EffectWithParameters _overloadEffect;
        
        public const uint MAX_WEIGHT_STAT_ID = 6 | 196608;

        public ItemSchemeSO CurrencyItemDefinition  => _currencyItemDefinition;
        public EffectWithParameters OverloadEffect => _overloadEffect;
    }
}
