using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Installer for lootable objects in scene.
    /// </summary>
    public class LootableObjectInstaller : ObjectContainerInstaller
    {
        /// <summary>
        /// Config SO for lootable objects.
        /// </summary>
        [SerializeField]
        private LootableObjectConfigSO _config = null;

        /// <summary>
        /// Loot data.
        /// </summary>
        [SerializeField]
        private LootData[] _loot = null;

        /// <summary>
        /// Optional game object (cover) that will be rotated.
        /// </summary>
        [SerializeField]
        private Transform _cover = null;

        /// <summary>
        /// Should use overriden non overridable inventory instead of our manager inventory.
        /// </summary>
        [SerializeField]
        private bool _nonOverridableInventory = false;

        /// <summary>
        /// Should override name.
        /// </summary>
        [SerializeField]
        private bool _overrideName = false;
        
        /// <summary>
        /// New name of the lootable object.
        /// </summary>
        [SerializeField]
        private string _overridenName = null;
        
        /// <summary>
        /// Installs container manager.
        /// </summary>
        public override void Install()
        {
            // The name is passed only when overriding. Otherwise the manager's empty default makes
            // InteractableName fall back to the localized config name.
            if (_overrideName)
            {
                new LootableObjectManager(Container, _config, _loot, _nonOverridableInventory, _cover, _overridenName);
            }
            else
            {
                new LootableObjectManager(Container, _config, _loot, _nonOverridableInventory, _cover);    
            }
        }
    }
}
