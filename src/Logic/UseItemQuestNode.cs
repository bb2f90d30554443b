/*
 * Quest objective that counts uses of one item scheme reported by the item usage manager and
 * completes once the count reaches _amount. Subclasses can filter which uses count through
 * OnUsedItem. Only the counter is saved.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Localization;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
	[NodeGroup("Inventory")]
	public class UseItemQuestNode : QuestNode
	{
		[SerializeField] protected ItemSchemeSO _itemScheme;
		[SerializeField] protected int _amount = 1;
		
		private static readonly string _key = "use_item";
		
		private IItemUsageObjectManager _itemUsageManager;
		private ulong _itemId;

		private int _counter;

		protected override void OnInitialize(IObjectContainer p_playerContainer)
		{
			_itemUsageManager = p_playerContainer.GetElement<IItemUsageObjectManager>(true);
			// Only the raw ulong value is kept, for comparison with used item IDs.
			_itemId = new UlongID(_itemScheme.ElementID.Value).Value;
		}

		protected override void OnEnabled(IObjectContainer p_playerContainer)
		{
			// It listens to OnUsedItem, which the usage manager raises after Use whether or not
			// Use succeeded.
			_itemUsageManager.OnUsedItem += UsedItemHandler;
		}

		protected override void OnDisabled(IObjectContainer p_playerContainer)
		{
			_itemUsageManager.OnUsedItem -= UsedItemHandler;
		}

		protected override void ResetData()
		{
			_counter = 0;
		}

		private void UsedItemHandler(UsableItem p_usableItem)
		{
			// Uses of other item schemes are ignored.
			if (p_usableItem.ID.Value != _itemId)
			{
				return;
			}

			if (!OnUsedItem(p_usableItem))
			{
				return;
			}
			
			_counter++;
			PublishOnUpdate();
			
			// Every counted use at or beyond the target publishes completion again.
			if (_counter >= _amount)
			{
				PublishOnProcess();
			}
		}
		
		public override string GetObjectiveText()
		{
			// The localized "use_item" text from the "Quests" table gets the item name, the
			// clamped count and the target. For example, 4 uses of 3 show 3/3.
			return string.Format(LocalizationManager.GetLocalizedText("Quests", _key), _itemScheme.Data.Name, Mathf.Min(_counter, _amount), _amount);
		}

		/// <summary>
		/// Subclass hook that decides whether a matching use counts. The default counts every one.
		/// </summary>
		protected virtual bool OnUsedItem(UsableItem p_usableItem)
		{
			return true;
		}

		#region Save/load
		protected override string SaveRegisterGuid()
		{
			return "b3178da7-9fbf-4b16-89ef-90e10b95af71";
		}
		protected override void OnSave(ISaveRegisterController p_register)
		{
			p_register.SetValue(0, _counter);
			// Other data stored in ScriptableObjects
		}
		
		protected override void OnLoad(ILoadRegisterController p_register)
		{
			_counter = p_register.GetValue<int>(0);
		}
		#endregion
	}
}
