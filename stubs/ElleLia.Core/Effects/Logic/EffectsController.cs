// Stand-in for the core framework's typed effect controller base.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Effects.Data;

namespace ElleLia.Core.Effects.Logic
{
    /// <summary>
    /// Base of effect controllers working on <typeparamref name="TData"/> for <typeparamref name="TDefinition"/>.
    /// </summary>
    public abstract class EffectsController<TData, TDefinition> : IEffectsController
        where TData : class, IEffectData, new()
        where TDefinition : EffectDefinitionSO
    {
        protected EffectsController(TDefinition p_definition)
        {
            Definition = p_definition;
        }

        /// <summary>
        /// Leaves <see cref="Definition"/> null: the controller handles any <typeparamref name="TDefinition"/>.
        /// </summary>
        protected EffectsController()
        {
        }

        public TDefinition Definition { get; }

        EffectDefinitionSO IEffectsController.Definition => Definition;

        public Type DefinitionType => typeof(TDefinition);

        public abstract IEffectData CreateEffectData(IObjectContainer p_container, ICondition[] p_conditions, IEffectParameters p_parameters);

        public IEffectData CreateEmptyData()
        {
            return new TData();
        }

        public void Add(IEffectData p_data)
        {
            OnAdd((TData)p_data);
        }

        public void Remove(IEffectData p_data, bool p_autoRemoved)
        {
            OnRemove((TData)p_data, p_autoRemoved);
        }

        protected abstract void OnAdd(TData p_data);
        protected abstract void OnRemove(TData p_data, bool p_autoRemoved);
    }
}
