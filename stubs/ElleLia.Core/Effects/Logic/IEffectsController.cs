// Stand-in for the core framework's effect controller interface.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Effects.Data;

namespace ElleLia.Core.Effects.Logic
{
    /// <summary>
    /// Creates the data of one kind of effect and applies or removes it.
    /// </summary>
    public interface IEffectsController
    {
        /// <summary>
        /// The definition handled, or null when the controller handles any definition of <see cref="DefinitionType"/>.
        /// </summary>
        EffectDefinitionSO Definition { get; }

        /// <summary>
        /// The definition type this controller handles.
        /// </summary>
        Type DefinitionType { get; }

        IEffectData CreateEffectData(IObjectContainer p_container, ICondition[] p_conditions, IEffectParameters p_parameters);

        /// <summary>
        /// Creates an empty data to be filled by its Load.
        /// </summary>
        IEffectData CreateEmptyData();

        void Add(IEffectData p_data);
        void Remove(IEffectData p_data, bool p_autoRemoved);
    }
}
