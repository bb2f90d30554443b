using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Installer for player inventory.
    /// </summary>
    public class InventoryPlayerInstaller : InventoryObjectInstaller
    {
        /// <summary>
        /// Additional data for player inventory manager.
        /// </summary>
        [SerializeField]
        private InventoryPlayerData _playerData = null;
        
        /// <summary>
        /// Creates the player-specific manager instead of the base inventory manager, passing it
        /// the extra notification data.
        /// </summary>
        protected override void BindManager()
        {
            new InventoryPlayerManager(Container, _data, _playerData);
        }
    }
}
