// Stand-in for the core framework's scene effects manager.
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Save.Logic;
using UnityEngine;

namespace ElleLia.Core.Effects.Logic
{
    /// <summary>
    /// Keeps the effect controllers and the effects active on each container, removing an effect
    /// when its conditions are met.
    /// </summary>
    public class EffectsSceneManager : LogicManager<ISceneContainer>, IEffectsSceneManager
    {
        private const string EFFECT_REGISTER_GUID = "5d0c7e5e-3f8a-4c55-9a57-0f1b2e6a9c01";
        private const string EFFECT_DATA_REGISTER_GUID = "5d0c7e5e-3f8a-4c55-9a57-0f1b2e6a9c02";

        /// <summary>
        /// One active effect.
        /// </summary>
        private class ActiveEffect
        {
            public IEffectsController Controller;
            public EffectDefinitionSO Definition;
            public IEffectData Data;
            public Action MetHandler;
            public bool Added;
        }

        private readonly List<IEffectsController> _controllers = new List<IEffectsController>();
        private readonly List<ActiveEffect> _effects = new List<ActiveEffect>();

        public EffectsSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void InitializeElement()
        {
        }

        public void AddEffectsController(IEffectsController p_controller)
        {
            _controllers.Add(p_controller);
        }

        public void AddEffect(IObjectContainer p_container, ICondition[] p_conditions, EffectDefinitionSO p_definition, IEffectParameters p_parameters)
        {
            IEffectsController l_controller = FindController(p_definition);
            if (l_controller == null)
            {
                return;
            }

            ICondition[] l_conditions = (p_conditions ?? Array.Empty<ICondition>()).Select(x => x.Copy()).ToArray();
            IEffectData l_data = l_controller.CreateEffectData(p_container, l_conditions, p_parameters?.Copy());
            Activate(new ActiveEffect { Controller = l_controller, Definition = p_definition, Data = l_data });
        }

        public bool HasEffect(IObjectContainer p_container, EffectDefinitionSO p_definition)
        {
            return _effects.Any(x => x.Data.Container == p_container && x.Definition == p_definition);
        }

        public void RemoveEffect(IObjectContainer p_container, EffectDefinitionSO p_definition)
        {
            ActiveEffect l_effect = _effects.FirstOrDefault(x => x.Data.Container == p_container && x.Definition == p_definition);
            if (l_effect != null)
            {
                Deactivate(l_effect, false);
            }
        }

        /// <summary>
        /// Writes one runtime register per active effect: the definition ID in slot 0, the effect data in a child register.
        /// </summary>
        public void Save(ISaveRegisterController p_register)
        {
            p_register.RemoveAllRuntimeElements();
            EffectsDatabaseSO l_database = Container.Project.Databases.GetElement<EffectsDatabaseSO>(false);
            if (l_database == null)
            {
                return;
            }

            foreach (ActiveEffect l_effect in _effects)
            {
                Guid l_id = p_register.CreateRuntimeRegister(EFFECT_REGISTER_GUID);
                p_register.SubscribeRuntimeRegisterSaveCallback(l_id, x =>
                {
                    x.SetValue(0, l_effect.Definition.ElementID.Value);
                    x.RemoveAllRuntimeElements();
                    Guid l_dataId = x.CreateRuntimeRegister(EFFECT_DATA_REGISTER_GUID);
                    x.SubscribeRuntimeRegisterSaveCallback(l_dataId, y => l_effect.Data.Save(y, l_database));
                });
            }
        }

        /// <summary>
        /// Removes the current effects, then re-adds each saved effect from its loaded data.
        /// </summary>
        public void Load(ILoadRegisterController p_register)
        {
            foreach (ActiveEffect l_effect in _effects.ToArray())
            {
                Deactivate(l_effect, false);
            }

            EffectsDatabaseSO l_database = Container.Project.Databases.GetElement<EffectsDatabaseSO>(false);
            if (l_database == null)
            {
                return;
            }

            p_register.SubscribeRuntimeRegisterLoadCallback(x =>
            {
                EffectDefinitionSO l_definition = l_database.GetElementByID(x.GetValue<uint>(0));
                IEffectsController l_controller = l_definition == null ? null : FindController(l_definition);
                if (l_controller == null)
                {
                    return;
                }

                x.SubscribeRuntimeRegisterLoadCallback(y =>
                {
                    IEffectData l_data = l_controller.CreateEmptyData();
                    l_data.Load(y, l_database, Container.Project);
                    Activate(new ActiveEffect { Controller = l_controller, Definition = l_definition, Data = l_data });
                });
            });
        }

        private IEffectsController FindController(EffectDefinitionSO p_definition)
        {
            IEffectsController l_controller = _controllers.FirstOrDefault(x => x.Definition == p_definition)
                ?? _controllers.FirstOrDefault(x => x.Definition == null && x.DefinitionType.IsInstanceOfType(p_definition));
            if (l_controller == null)
            {
                Debug.LogError($"No effects controller for effect {p_definition?.name}");
            }

            return l_controller;
        }

        /// <summary>
        /// Activates the conditions, adds the effect through its controller, then removes it at once if already met.
        /// </summary>
        private void Activate(ActiveEffect p_effect)
        {
            _effects.Add(p_effect);
            p_effect.MetHandler = () => CheckConditions(p_effect);
            foreach (ICondition l_condition in p_effect.Data.Conditions)
            {
                l_condition.OnMet += p_effect.MetHandler;
                l_condition.Activate(p_effect.Data.Container);
            }

            p_effect.Controller.Add(p_effect.Data);
            p_effect.Added = true;
            CheckConditions(p_effect);
        }

        private void Deactivate(ActiveEffect p_effect, bool p_autoRemoved)
        {
            _effects.Remove(p_effect);
            foreach (ICondition l_condition in p_effect.Data.Conditions)
            {
                l_condition.OnMet -= p_effect.MetHandler;
                l_condition.Deactivate(p_effect.Data.Container);
            }

            p_effect.Controller.Remove(p_effect.Data, p_autoRemoved);
        }

        /// <summary>
        /// Auto-removes the effect when a key condition is met, or when all conditions are met and none is a key condition.
        /// </summary>
        private void CheckConditions(ActiveEffect p_effect)
        {
            if (!p_effect.Added || !_effects.Contains(p_effect))
            {
                return;
            }

            ICondition[] l_conditions = p_effect.Data.Conditions;
            bool l_hasKey = l_conditions.Any(x => x.KeyCondition);
            bool l_met = l_hasKey
                ? l_conditions.Any(x => x.KeyCondition && x.IsMet)
                : l_conditions.Length > 0 && l_conditions.All(x => x.IsMet);
            if (l_met)
            {
                Deactivate(p_effect, true);
            }
        }
    }
}
