// Stand-in for the core framework's scene effects manager interface.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Save.Logic;

namespace ElleLia.Core.Effects.Logic
{
    /// <summary>
    /// Keeps the effect controllers and the effects active on each container of the scene.
    /// </summary>
    public interface IEffectsSceneManager : ILogicManager<ISceneContainer>
    {
        void AddEffectsController(IEffectsController p_controller);

        /// <summary>
        /// Adds an effect with copies of the conditions and parameters and activates it on the container.
        /// </summary>
        void AddEffect(IObjectContainer p_container, ICondition[] p_conditions, EffectDefinitionSO p_definition, IEffectParameters p_parameters);

        bool HasEffect(IObjectContainer p_container, EffectDefinitionSO p_definition);
        void RemoveEffect(IObjectContainer p_container, EffectDefinitionSO p_definition);
        void Save(ISaveRegisterController p_register);
        void Load(ILoadRegisterController p_register);
    }
}
