// Stand-in for the core framework's inspector effect reference: a definition with its conditions and parameters.
using System;

namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// An effect definition with the conditions and parameters to add it with.
    /// </summary>
    [Serializable]
    public class EffectWithParameters
    {
        public EffectDefinitionSO Definition;
        public ICondition[] Conditions = Array.Empty<ICondition>();
        public IEffectParameters Parameters;
    }
}
