/*
 * Applies an item's usage rule (subtract, durability, cooldown or passive), calls the item's own
 * Use, and raises events around it. When used from an inventory, it removes items that were
 * consumed or worn out and adds their used-out item. Cooldowns live in a list that TickElement
 * counts down each frame. UsageValue acts as the readiness gate: 0 blocks use until a cooldown
 * ends.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
	[Serializable]
	public class CooldownUsable
	{
		/// <summary>
		/// Cooldown keeps the full duration, and TimeLeft counts down from it.
		/// </summary>
		public UsableItem Usable;
		public float Cooldown;
		public float TimeLeft;
	}
	
	internal class ItemUsageObjectManager : LogicManager<IObjectContainer>, IItemUsageObjectManager
	{
		public IInventoryObjectManager Inventory => _inventory;
		#region Fields
		private readonly List<CooldownUsable> _cooldownUsables;
		private readonly List<int> _cooldownUsablesIndexesToRemove;

		private IInventoryObjectManager _inventory;
		#endregion
		#region Events
		public event Action<UsableItem> OnUsedItem;
		public event Action<UsableItem> OnUsingItem;
		#endregion
		
		public ItemUsageObjectManager(IObjectContainer p_container) : base(p_container)
		{
			_cooldownUsables = new List<CooldownUsable>();
			_cooldownUsablesIndexesToRemove = new List<int>();
		}

		public void InitializeElement()
		{
			// This must run before UseItemFromInventory, which needs _inventory.
			_inventory = Container.GetElement<IInventoryObjectManager>(true);
		}
		
		public void TickElement()
		{
			for (int i = 0; i < _cooldownUsables.Count; i++)
			{
				CooldownUsable usable = _cooldownUsables[i];
				usable.TimeLeft -= Time.deltaTime;
				if (usable.TimeLeft <= 0f)
				{
					// Expired indexes are collected in ascending order during the pass, so the
					// list is not changed while it is being iterated.
					_cooldownUsablesIndexesToRemove.Add(i);
				}
			}

			if (_cooldownUsablesIndexesToRemove.Count > 0)
			{
				// Receive usage
				for (int i = _cooldownUsablesIndexesToRemove.Count - 1; i >= 0; i--)
				{
					// Removing from the highest index down keeps the lower indexes valid. For
					// example, with 1 and 3 expired, 3 is removed first and then 1.
					int index = _cooldownUsablesIndexesToRemove[i];
					// Restoring 1 makes the item usable again, since UseItem rejects values of 0
					// or less.
					_cooldownUsables[index].Usable.UsageValue = 1f;
					_cooldownUsables.RemoveAt(index);
				}
				_cooldownUsablesIndexesToRemove.Clear();
			}
		}

		public bool UseItem(UsableItem p_usable)
		{
			// This covers items that are cooling down or fully worn out.
			if (p_usable.UsageValue <= 0f)
			{
				return false;
			}
			
			// The handlers change UsageValue before the item's Use runs. An unknown usage type
			// throws.
			bool result = p_usable.UsableData.UsageType switch
			{
				UsageType.Subtract => HandleSubtract(p_usable),
				UsageType.Durability => HandleDurabilityUse(p_usable),
				UsageType.Cooldown => HandleCooldownUse(p_usable),
				UsageType.Passive => true,
				_ => throw new ArgumentOutOfRangeException()
			};
			
			if (result)
			{
				OnUsingItem?.Invoke(p_usable);
				// The result becomes Use's own return value. OnUsedItem fires whether or not Use
				// succeeded.
				result = p_usable.Use(Container);
				OnUsedItem?.Invoke(p_usable);
			}
			return result;
		}

		public bool UseItemFromInventory(ItemStack p_itemStack)
		{
			// Stacks whose item is not usable return false and nothing is used.
			if (p_itemStack.Item is not UsableItem item)
			{
				return false;
			}
			
			bool result = UseItem(item);

			// Manager inventory
			bool shouldRemoveItem = item.UsableData.UsageType switch
			{
				UsageType.Subtract => result,
				UsageType.Durability => item.UsageValue <= 0f,
				UsageType.Cooldown => false,
				_ => false
			};

			// A consumed item is removed only when its use succeeded; a durability item once it is
			// worn out.
			if (shouldRemoveItem)
			{
				// The stack is removed by item ID together with the GUID string.
				_inventory.Remove(p_itemStack.Item.ID, p_itemStack.Item.GUID.ToString());
				if (item.UsableData.UsedOutItem != null)
				{
					_inventory.Add(item.UsableData.UsedOutItem);
				}
			}
			
			return result;
		}

		protected virtual bool HandleSubtract(UsableItem p_usable)
		{
			return true;
		}

		protected virtual bool HandleDurabilityUse(UsableItem p_usable)
		{
			// Items with no per-use durability cost cannot be used at all.
			if (p_usable.UsableData.DurabilityTakenPerUse == null)
			{
				return false;
			}

			float prevDurability = p_usable.UsageValue;
			if (Mathf.Approximately(prevDurability, 0f))
			{
				return false;
			}
			
			float takenDurability = p_usable.UsableData.DurabilityTakenPerUse.Value;
			// For example, 1.0 minus 0.3 leaves 0.7, and 0.2 minus 0.3 is clamped to 0, which then
			// makes UseItemFromInventory remove the item.
			float newDurability = prevDurability - takenDurability;
			
			p_usable.UsageValue = Mathf.Max(0f, newDurability);
			return true;
		}

		protected virtual bool HandleCooldownUse(UsableItem p_usable)
		{
			// Items with no cooldown value fail the use.
			if (p_usable.UsableData.Cooldown == null)
			{
				return false;
			}

			var usable = new CooldownUsable
			{
				Usable = p_usable,
				Cooldown = p_usable.UsableData.Cooldown.Value,
				TimeLeft = p_usable.UsableData.Cooldown.Value,
			};
			
			// Prepare for cooldown
			p_usable.UsageValue = 0f;
			
			// Register usage
			_cooldownUsables.Add(usable);
			return true;
		}
	}
}
