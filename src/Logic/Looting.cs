/*
 * An interaction for looting that keeps the looter's inventory and the lootable being looted,
 * alongside the base interaction data.
 */
using ElleLia.VF.Interaction.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Looting interaction.
    /// </summary>
    public class Looting : ElleLia.VF.Interaction.Logic.Interaction
    {
        /// <summary>
        /// Lootable object.
        /// </summary>
        public ILootableObjectManager Lootable = null;

        /// <summary>
        /// Instigator inventory (with interface).
        /// </summary>
        public IInventoryObjectManager InstigatorInventory = null;

        /// <summary>
        /// The lootable goes to the base as the interactable and is also stored with its own type,
        /// so callers reach lootable members without casting.
        /// </summary>
        public Looting(IInteractionObjectManager p_instigator, IInventoryObjectManager p_instigatorInventory, ILootableObjectManager p_interactable) : base(p_instigator, p_interactable)
        {
            InstigatorInventory = p_instigatorInventory;
            Lootable = p_interactable;
        }
    }
}
