/*
 * Holds two localized notification texts, one for picked-up and one for removed items, which the
 * player inventory manager reads through read-only properties.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Data for player inventory manager.
    /// </summary>
    [Serializable]
    public sealed class InventoryPlayerData
    {
        [SerializeField] 
        private LocalizedString _pickedUpNotification = null;

        [SerializeField] 
        private LocalizedString _removedNotification = null;

        public LocalizedString PickedUpNotification => _pickedUpNotification;

        public LocalizedString RemovedNotification => _removedNotification;
    }
}
