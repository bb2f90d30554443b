// Stand-in for the core framework's effects database asset.
using System;
using ElleLia.Core.Architecture;
using ElleLia.Core.Save.Data;
using UnityEngine;

namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// Database of effect definitions, with the register definitions used to save conditions.
    /// </summary>
    public class EffectsDatabaseSO : DatabaseSO<EffectDefinitionSO>
    {
        [SerializeField] private EffectsSaveRegisters _saveRegisters = new EffectsSaveRegisters();

        public EffectsSaveRegisters SaveRegisters => _saveRegisters;
    }

    /// <summary>
    /// Register definitions for saving the parts of effects.
    /// </summary>
    [Serializable]
    public class EffectsSaveRegisters
    {
        public TypesRegistersData<ICondition> ConditionRegisters = new TypesRegistersData<ICondition>();
    }
}
