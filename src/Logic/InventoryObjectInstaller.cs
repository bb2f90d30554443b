/*
 * Installs the inventory logic on an object and can add overload and item-usage managers. Install
 * creates the inventory manager first and then the optional managers chosen by the inspector
 * flags. Overload needs a StatisticsObjectInstaller on the same GameObject, and without one
 * Install throws before creating the overload manager. Each created manager is not stored here.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public class InventoryObjectInstaller : ObjectContainerInstaller
    {
        [Tooltip("Install manager responsible for the overloading system. It requires statistics manager")]
        public bool Overload;

        [Tooltip("Install manager responsible for the using usable items system.")]
        public bool Usables;

        [SerializeField]
        protected Data.InventoryObjectData _data;

        public override void Install()
        {
            // The inventory manager is created before the optional managers that share the same
            // container.
            BindManager();

            if (Overload)
            {
                var statistics = GetComponent<StatisticsObjectInstaller>();

                if (statistics == null)
                {
                    throw new System.NullReferenceException($"Overload installation requires Statistics Object Installer!");
                }
                
                _ = new OverloadObjectManager(Container);
            }
            
            if (Usables)
            {
                _ = new ItemUsageObjectManager(Container);
            }
        }
        
        /// <summary>
        /// Subclasses can override this to create a different inventory manager from the same
        /// container and data.
        /// </summary>
        protected virtual void BindManager()
        {
            _ = new InventoryObjectManager(Container, _data);
        }
    }
}
