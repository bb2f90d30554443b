/*
 * Quest objective tied to one specific lootable in the scene, found by its string GUID. On enable
 * it resolves the lootable, subscribes to its changes and checks at once whether the required
 * items are already in it. Each later change refreshes the counters, publishes progress and, when
 * all are met, completion.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Identification.Logic;
using ElleLia.Core.Quests.Logic;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ElleLia.VF.Items.Inventory.Logic
{
	[NodeGroup("Inventory")]
	public class LootableGuidQuestNode : LootableQuestNode
	{
		[SerializeField] private string _lootableGuid;
		
		private IGuidSceneManager _guidManager;
		private ILootableObjectManager _lootableManager;

		protected override void OnInitialize(IObjectContainer p_playerContainer)
		{
			base.OnInitialize(p_playerContainer);

			_guidManager = p_playerContainer.Scene.GetElement<IGuidSceneManager>(true);
		}

		protected override void OnEnabled(IObjectContainer p_playerContainer)
		{
			// Resolution happens on each enable, not on initialize. An unknown GUID leaves the
			// manager null, and then the node does nothing.
			_lootableManager = _guidManager.ResolveGuid(_lootableGuid)?.GetElement<ILootableObjectManager>(true);
			if (_lootableManager != null)
			{
				_lootableManager.OnInteractableUpdate += LootableChangedHandler;
			}
			
			if (_lootableManager != null && CheckLootableItems(_lootableManager.Inventory))
			{
				PublishOnProcess();
			}
		}

		protected override void OnDisabled(IObjectContainer p_playerContainer)
		{
			if (_lootableManager != null)
			{
				_lootableManager.OnInteractableUpdate -= LootableChangedHandler;
			}
		}

		protected override string GetLootableName()
		{
			return _lootableManager.InteractableName;
		}

		/// <summary>
		/// Progress is published on every change, even when the counts did not move.
		/// </summary>
		private void LootableChangedHandler()
		{
			bool complete = CheckLootableItems(_lootableManager.Inventory);

			PublishOnUpdate();
			if (complete)
			{
				PublishOnProcess();
			}
		}

		/// <summary>
		/// This override returns null in place of the base class's register GUID.
		/// </summary>
		protected override string SaveRegisterGuid()
		{
			return null;
		}
	}
}
