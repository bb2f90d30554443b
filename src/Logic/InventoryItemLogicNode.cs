/*
 * Logic node that adds or removes one referenced item in the player's inventory when executed,
 * then passes control on.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Save.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
	public class InventoryItemLogicNode : LogicNode
	{
		[SerializeField] private ItemReference _itemReference;
		[SerializeField] private bool _addItem = true;
		protected override void OnExecute(IObjectContainer p_playerContainer)
		{
			// Passing false lets a container without an inventory manager through, and that case
			// is handled below.
			IInventoryObjectManager inventoryManager = p_playerContainer.GetElement<IInventoryObjectManager>(false);
			var saveProject = p_playerContainer.Scene.Project.GetElement<ISaveProjectManager>(true);
			// The save project manager is resolved before this check, so it is looked up even when
			// the node is skipped.
			if(inventoryManager == null)
			{			
				// If missing inventory manager, simply pass node
				PublishOnProcess();
				return;
			}
			
			// While a game is loading, the node neither changes the inventory nor publishes
			// process, so it stops here.
			if (saveProject.IsLoadingGame)
			{
				return;
			}
			
			if (_addItem)
			{
				inventoryManager.Add(_itemReference);
			}
			else
			{
				inventoryManager.Remove(_itemReference);
			}

			PublishOnProcess();
		}

		/// <summary>
		/// This node returns null here and defines no save data.
		/// </summary>
		protected override string SaveRegisterGuid()
		{
			return null;
		}
	}
}
