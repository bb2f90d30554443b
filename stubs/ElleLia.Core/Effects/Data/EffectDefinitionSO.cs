// Stand-in for the core framework's effect definition asset.
using System;
using ElleLia.Core.Architecture;

namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// Database element defining an effect.
    /// </summary>
    public abstract class EffectDefinitionSO : DatabaseElementSO
    {
        /// <summary>
        /// The parameters type this effect uses, if any.
        /// </summary>
        public virtual Type ParametersType => null;
    }
}
