/*
 * Base quest node that tracks how many of each required item are present in an inventory.
 * _itemsCounter runs parallel to _items, and both the check and the objective text read it by
 * index.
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
	public class LootableQuestNode : QuestNode
	{
		[SerializeField] protected InspectorItem[] _items;

		protected int[] _itemsCounter;
		#region QuestNode
		
		protected override void ResetData()
		{
			for (int i = 0; i < _itemsCounter.Length; i++)
			{
				_itemsCounter[i] = 0;
			}
		}
		
		protected override void OnInitialize(IObjectContainer p_playerContainer)
		{
			// The counter array is sized to the required items, one slot per entry, in the same
			// order.
			_itemsCounter = new int[_items.Length];
			for (int i = 0; i < _itemsCounter.Length; i++)
			{
				_itemsCounter[i] = 0;
			}
		}

		protected override object[] GetLocalizedArgs()
		{
			return new object[] {GetLootableName(), CreateItemsNamesList()};
		}
		#endregion
		#region Self
		protected virtual string GetLootableName()
		{
			return string.Empty;
		}

		/// <summary>
		/// Each counter is overwritten with the amount currently in the given inventory, not added
		/// to. The check passes only if every entry reaches its required amount. For example,
		/// needing 2 keys and 1 map while holding 2 and 0 gives false.
		/// </summary>
		protected bool CheckLootableItems(IInventoryObjectManager p_inventoryManager)
		{
			bool complete = true;
			for (int i = 0; i < _items.Length; i++)
			{
				InspectorItem item = _items[i];
				ItemSchemeSO scheme = item.ItemReference.ItemScheme;

				_itemsCounter[i] = p_inventoryManager.GetItemAmount(scheme);
				if (_itemsCounter[i] < item.ItemReference.GetAmount())
				{
					complete = false;
				}
			}

			return complete;
		}

		/// <summary>
		/// Builds one line per required item, each ending with a newline. Met entries are wrapped
		/// in &lt;s&gt; rich-text tags, for example "&lt;s&gt;- Key [1/1]&lt;/s&gt;".
		/// </summary>
		protected virtual string CreateItemsNamesList()
		{
			string names = string.Empty;
			for (int i = 0; i < _items.Length; i++)
			{
				InspectorItem item = _items[i];
				ItemSchemeSO scheme = item.ItemReference.ItemScheme;
				int requiredAmount = item.ItemReference.GetAmount();
				// The shown count is clamped, so having 5 of 3 shows 3/3.
				int itemAmount = Mathf.Min(_itemsCounter[i], requiredAmount);
				if (itemAmount >= requiredAmount)
				{
					names += $"<s>- {scheme.Data.Name} [{itemAmount}/{requiredAmount}]</s>\n";
				}
				else
				{
					names += $"- {scheme.Data.Name} [{itemAmount}/{requiredAmount}]\n";
				}
			}

			return names;
		}
		#endregion
		#region Save/load
		protected override string SaveRegisterGuid()
		{
			return "4f9f29f2-a4af-42bc-bed0-c5392aad9dfc";
		}
		/// <summary>
		/// The counters are saved as a whole array. On load they replace the array, so its length
		/// follows the saved data.
		/// </summary>
		protected override void OnSave(ISaveRegisterController p_register)
		{
			p_register.SetValue(0, _itemsCounter);
			// Other data stored in ScriptableObjects
		}
		
		protected override void OnLoad(ILoadRegisterController p_register)
		{
			_itemsCounter = p_register.GetValue<int[]>(0);
		}
		#endregion
	}
}
