using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Items.Inventory.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Effect condition that is met once the carried weight is no longer above the max weight statistic.
    /// </summary>
    public class OverloadEffectCondition : ICondition
    {
        /// <summary>
        /// Must match the statistic ID used by OverloadObjectManager.
        /// </summary>
        const uint MAX_WEIGHT_STAT = InventorySceneConfigSO.MAX_WEIGHT_STAT_ID;

        [SerializeField]
        private bool _keyCondition = false;
        
        public bool IsMet => _isMet;

        /// <summary>
        /// Called when condition is going through its process, for example falling must process continuously.
        /// </summary>
        public event Action OnProcess;

        /// <summary>
        /// Called when the condition completes itself.
        /// </summary>
        public event Action OnMet;

        /// <summary>
        /// Returns effect's underlaying condition value.
        /// </summary>
        public bool KeyCondition => _keyCondition;
        
        private IStatistic _maxWeightStat = null;
        private IInventoryObjectManager _inventory = null;

        private bool _isMet;

        public override string ToString()
        {
            return $"Overload OnDisableCondition";
        }

        /// <summary>
        /// If the stats, inventory or statistic are missing, the condition is met at once so the
        /// effect does not persist. Repeated activations subscribe only once.
        /// </summary>
        public void Activate(IObjectContainer p_container)
        {
            var stats = p_container.GetElement<IStatisticsObjectManager>(false);
            
            if (stats == null)
            {
                _isMet = true;
                OnMet?.Invoke();
                Debug.Log($"Stats manager is null!");
                return;
            }
            
            if (_inventory == null)
            {
                _inventory = p_container.GetElement<IInventoryObjectManager>(false);
                if (_inventory != null)
                {
                    _inventory.OnInventoryUpdate += CheckWeight;
                }
            }
            
            if (_maxWeightStat == null)
            {
                _maxWeightStat = stats.GetStatistic(new UintID(MAX_WEIGHT_STAT));
                if (_maxWeightStat != null)
                {
                    _maxWeightStat.ValueUpdate += CheckWeight;
                }
            }

            if (_inventory == null || _maxWeightStat == null)
            {
                _isMet = true;
                OnMet?.Invoke();
                Debug.Log($"Inventory or stat is null!");
                return;
            }
            
            _isMet = false;
        }

        /// <summary>
        /// Unsubscribes and drops the references, so a later Activate subscribes again.
        /// </summary>
        public void Deactivate(IObjectContainer p_container)
        {
            if (_maxWeightStat != null)
            {
                _maxWeightStat.ValueUpdate -= CheckWeight;
            }

            if (_inventory != null)
            {
                _inventory.OnInventoryUpdate -= CheckWeight;    
            }

            _maxWeightStat = null;
            _inventory = null;
        }
        
        /// <summary>
        /// A copy carries only the key flag. Cached references and the met state start fresh.
        /// </summary>
        public ICondition Copy()
        {
            return new OverloadEffectCondition { _keyCondition = _keyCondition };
        }
        
        private void CheckWeight()
        {
            // An update already under way when the condition was deactivated finds no references.
            if (_inventory == null || _maxWeightStat == null)
            {
                return;
            }

            var inventoryWeight = _inventory.TotalWeight;
            var maxWeight = _maxWeightStat.GetValue(true);

            // Met at equal weight too: the complement of the overload check (weight above the
            // maximum) in OverloadObjectManager.
            if (maxWeight >= inventoryWeight)
            {
                _isMet = true;
                OnMet?.Invoke();
                return;
            }

            _isMet = false;
            OnProcess?.Invoke();
        }

        /// <summary>
        /// Slot 0 holds the key flag and slot 1 the met state. Load must read the same slots.
        /// </summary>
        public void Save(ISaveRegisterController p_register)
        {
            p_register.SetValue<bool>(0, _keyCondition);
            p_register.SetValue<bool>(1, _isMet);
        }

        public void Load(ILoadRegisterController p_register)
        {
            _keyCondition = p_register.GetValue<bool>(0);
            _isMet = p_register.GetValue<bool>(1);
        }
    }
}
