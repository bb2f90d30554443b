/*
 * Tracks whether the container's inventory is heavier than its max weight statistic. It adds or
 * removes the scene's overload effect only when that state flips. InitializeElement must run
 * before EnableElement, and before any post-load event, because it resolves the stats, the
 * statistic and the inventory that CheckItemsWeight uses.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Effects.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Save.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    internal class OverloadObjectManager : LogicManager<IObjectContainer>, IOverloadObjectManager
    {
        private readonly IEffectsSceneManager _effectsManager;
        private readonly IInventorySceneManager _invSceneManager;
        private readonly ISaveProjectManager _saveManager;

        private IStatisticsObjectManager _stats = null;
        private IStatistic _maxWeightStat = null;
        private IInventoryObjectManager _inventory = null;

        public bool IsOverloaded { get; private set; }

        public OverloadObjectManager(IObjectContainer p_container) : base(p_container)
        {
            _effectsManager = p_container.Scene.GetElement<IEffectsSceneManager>();
            _invSceneManager = p_container.Scene.GetElement<IInventorySceneManager>();
            _saveManager = p_container.Scene.Project.GetElement<ISaveProjectManager>();

            // Subscribed at construction, unlike the inventory and statistic events, so a finished
            // game load rechecks the weight. DisposeElement removes it.
            _saveManager.OnPostGameplayLoad += CheckItemsWeight;
        }

        public void InitializeElement()
        {
            _stats = Container.GetElement<IStatisticsObjectManager>();
            _maxWeightStat = _stats.GetStatistic(new UintID(InventorySceneConfigSO.MAX_WEIGHT_STAT_ID));
            _inventory = Container.GetElement<IInventoryObjectManager>();
        }

        public void DisposeElement()
        {
            _saveManager.OnPostGameplayLoad -= CheckItemsWeight;
        }

        public void EnableElement()
        {
            // Uses the references from InitializeElement. If Enable is called first, it
            // dereferences null.
            _inventory.OnInventoryUpdate += CheckItemsWeight;
            _maxWeightStat.ValueUpdate += CheckItemsWeight;
        }

        public void DisableElement()
        {
            _inventory.OnInventoryUpdate -= CheckItemsWeight;
            _maxWeightStat.ValueUpdate -= CheckItemsWeight;
        }

        private void CheckItemsWeight()
        {
            var maxWeight = _maxWeightStat.GetValue(true);
            // Strictly greater: a weight of 50 against a max of 50 is not overloaded, but 50.5 is.
            var isOverloaded = _inventory.TotalWeight > maxWeight;
            
            // Only a change of state acts. IsOverloaded starts false, so an initial check that
            // finds no overload does nothing.
            if (IsOverloaded == isOverloaded)
            {
                return;
            }
            
            IsOverloaded = isOverloaded;
            var overloadEffect = _invSceneManager.Config.OverloadEffect;
            
            if (isOverloaded)
            {
                // If the effect already exists on the container, it is not added a second time.
                if (!_effectsManager.HasEffect(Container, overloadEffect.Definition))
                {
                    _effectsManager.AddEffect(Container, overloadEffect.Conditions, overloadEffect.Definition, overloadEffect.Parameters);    
                }
            }
            else
            {
                // Removes the effect only when it is present.
                if (_effectsManager.HasEffect(Container, overloadEffect.Definition))
                {
                    _effectsManager.RemoveEffect(Container, overloadEffect.Definition);    
                }
            }
        }
    }
}
