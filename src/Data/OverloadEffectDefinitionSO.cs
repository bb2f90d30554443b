/*
 * Defines an effect tied to inventory overload. The definition asset points the effect system at
 * OverloadEffect.Parameters. OverloadEffect.Data holds the affected container, its conditions and
 * its parameters, and it saves and loads them through registers. Slot 0 of the register holds the
 * stat modifiers, and each condition gets its own runtime register whose definition is looked up
 * from the condition's runtime type.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.Core.Statistics.Data;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Inventory.Data
{
    [CreateAssetMenu(menuName = "Definitions/Items/Inventory/Overweight Effect Definition")]
    public class OverloadEffectDefinitionSO : EffectDefinitionSO
    {
        /// <summary>
        /// The effect system uses this type to know which parameters class this definition's
        /// effects carry.
        /// </summary>
        public override Type ParametersType => typeof(OverloadEffect.Parameters);
    }

    public sealed class OverloadEffect
    {
        /// <summary>
        /// Runtime state of one applied overload effect. AffectionType always reports Buff.
        /// </summary>
        public class Data : IEffectData
        {
            private IObjectContainer _container;
            private ICondition[] _conditions;
            private Parameters _params;
            
            public IObjectContainer Container => _container;
            public Parameters Params => _params;
            public ICondition[] Conditions => _conditions;
            public AffectionType AffectionType => AffectionType.Buff;

            public Data(IObjectContainer p_container, ICondition[] p_conditions, Parameters p_parameters)
            {
                _container = p_container;
                _conditions = p_conditions;
                _params = p_parameters;
            }

            /// <summary>
            /// Leaves the container, conditions and parameters null until Load fills them.
            /// </summary>
            public Data()
            {
                
            }

            /// <summary>
            /// Only Modifiers goes into a fixed slot. BlockNotification and BlockImage are not
            /// written, so after a load they keep their defaults.
            /// </summary>
            public void Save(ISaveRegisterController p_register, EffectsDatabaseSO p_effectsDatabase)
            {
                p_register.SetValue(0, _params.Modifiers);
                
                // Old runtime registers are cleared first, so saving again does not pile up stale
                // condition registers alongside the new ones.
                p_register.RemoveAllRuntimeElements();
                TypesRegistersData<ICondition> conditionRegisterData = p_effectsDatabase.SaveRegisters.ConditionRegisters;
                for (int i = 0; i < Conditions.Length; i++)
                {
                    ICondition condition = Conditions[i];
                    RegisterDefinitionSO definition = conditionRegisterData.GetRegisterByType(condition.GetType());

                    // Each condition is written lazily: the callback runs when its register is
                    // saved, and the condition serialises itself into it.
                    Guid registerGuid = p_register.CreateRuntimeRegister(definition);
                    p_register.SubscribeRuntimeRegisterSaveCallback(registerGuid, register =>
                    {
                        condition.Save(register);
                    });
                }
            }

            /// <summary>
            /// The container is always set to the project's player, whatever container the effect
            /// had when it was saved. The conditions are rebuilt from the runtime registers as they
            /// load.
            /// </summary>
            public void Load(ILoadRegisterController p_register, EffectsDatabaseSO p_effectsDatabase, IProjectContainer p_container)
            {
                _container = p_container.Player;
                // The list starts empty and grows by one for each loaded register. With no runtime
                // registers, the effect has zero conditions.
                _conditions = Array.Empty<ICondition>();
                _params = new Parameters();
                _params.Modifiers = p_register.GetValue<InspectorStatsModifiers>(0);
                
                TypesRegistersData<ICondition> registers = p_effectsDatabase.SaveRegisters.ConditionRegisters;
                p_register.SubscribeRuntimeRegisterLoadCallback(register =>
                {
                    // Each condition type is found from its register definition and created
                    // through its parameterless constructor, then it reads its own data.
                    ICondition condition = (ICondition) Activator.CreateInstance(registers.GetTypeByRegister(register.Definition));
                    condition.Load(register);
            
                    // Grows the array by one and appends the new condition at the end, so the
                    // conditions keep their load order.
                    Array.Resize(ref _conditions, Conditions.Length + 1);
                    _conditions[^1] = condition;
                });
            }
        }

        [Serializable]
        public class Parameters : IEffectParameters
        {
            public InspectorStatsModifiers Modifiers;
            public LocalizedString BlockNotification;
            public Sprite BlockImage;
            
            /// <summary>
            /// Builds a new Parameters holding the same three field values. This method does not
            /// clone Modifiers.
            /// </summary>
            public IEffectParameters Copy()
            {
                return new Parameters
                {
                    Modifiers = Modifiers,
                    BlockNotification = BlockNotification,
                    BlockImage = BlockImage
                };
            }
        }
    }
}
