// Stand-in for the core framework's active effect data interface.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;

namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// The data of one active effect on a container.
    /// </summary>
    public interface IEffectData
    {
        IObjectContainer Container { get; }
        ICondition[] Conditions { get; }
        AffectionType AffectionType { get; }

        void Save(ISaveRegisterController p_register, EffectsDatabaseSO p_effectsDatabase);
        void Load(ILoadRegisterController p_register, EffectsDatabaseSO p_effectsDatabase, IProjectContainer p_project);
    }
}
