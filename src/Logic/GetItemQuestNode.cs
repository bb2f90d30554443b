/*
 * Quest objective that completes once the player's inventory holds at least _amount of one item
 * scheme. It resolves the inventory manager on initialize, listens to inventory updates while
 * enabled, and recomputes the total on each update. Progress is published only when the total
 * changes, and completion is published on every change that leaves the total at or above the
 * target.
 */
using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ElleLia.VF.Items.Inventory.Logic
{
	[NodeGroup("Inventory")]
	public class GetItemQuestNode : QuestNode
	{
		[SerializeField] private ItemSchemeSO _itemScheme;
		[SerializeField] private int _amount;
		
		private IInventoryObjectManager _inventoryManager;
		private UlongID _itemId;

		private int _currentAmount;

		#region QuestNode

		protected override void OnInitialize(IObjectContainer p_playerContainer)
		{
			_inventoryManager = p_playerContainer.GetElement<IInventoryObjectManager>(true);
			// The stack lookup key is built from the scheme's element ID.
			_itemId = new UlongID(_itemScheme.ElementID.Value);
		}

		protected override void OnEnabled(IObjectContainer p_playerContainer)
		{
			_inventoryManager.OnInventoryUpdate += InventoryUpdateHandler;
			// Runs once right away, so items already held when the node is enabled count without
			// waiting for an inventory event.
			InventoryUpdateHandler();
		}

		protected override void OnDisabled(IObjectContainer p_playerContainer)
		{
			_inventoryManager.OnInventoryUpdate -= InventoryUpdateHandler;
		}

		protected override void ResetData()
		{
			_currentAmount = 0;
			// Because the cached total is zeroed first, any items currently held count as a change
			// and publish progress again, and completion too if the target is met.
			InventoryUpdateHandler();
		}

		private void InventoryUpdateHandler()
		{
			int amount = GetItemInventoryAmount();
			// Unchanged totals are ignored, so inventory updates for other items publish nothing.
			if (_currentAmount == amount)
			{
				return;
			}
			
			_currentAmount = amount;
			PublishOnUpdate();

			// For example, with a target of 3, going from 0 to 2 publishes an update only, and
			// going from 2 to 4 publishes an update and completion.
			if (_currentAmount >= _amount)
			{
				PublishOnProcess();
			}
		}

		protected override object[] GetLocalizedArgs()
		{
			// The shown count is clamped, so holding 5 of 3 reads as 3/3.
			return new object[] {_itemScheme.Data.Name, Mathf.Min(_currentAmount, _amount), _amount};
		}
		#endregion
		#region Self

		private int GetItemInventoryAmount()
		{
			// A null result means no stacks and counts as 0. Otherwise the amounts of all stacks
			// are summed.
			ItemStack[] stacks = _inventoryManager.GetStacks(_itemId);
			if (stacks == null)
			{
				return 0;
			}
			return stacks.Sum(x => x.Amount);
		}
		#endregion
		#region Save/load
		protected override string SaveRegisterGuid()
		{
			return "b3178da7-9fbf-4b16-89ef-90e10b95af71";
		}
		/// <summary>
		/// Only the target amount is saved. The current total is recomputed from the inventory when
		/// the node is enabled.
		/// </summary>
		protected override void OnSave(ISaveRegisterController p_register)
		{
			p_register.SetValue(0, _amount);
			// Other data stored in ScriptableObjects
		}
		
		protected override void OnLoad(ILoadRegisterController p_register)
		{
			_amount = p_register.GetValue<int>(0);
		}
		#endregion
	}
}
