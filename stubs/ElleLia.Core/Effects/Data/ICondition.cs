// Stand-in for the core framework's effect condition interface.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;

namespace ElleLia.Core.Effects.Data
{
    /// <summary>
    /// A condition watched while its effect is active; the effect ends when its conditions are met.
    /// </summary>
    public interface ICondition
    {
        bool IsMet { get; }

        /// <summary>
        /// When a key condition is met the effect ends regardless of the other conditions.
        /// </summary>
        bool KeyCondition { get; }

        event Action OnProcess;
        event Action OnMet;

        void Activate(IObjectContainer p_container);
        void Deactivate(IObjectContainer p_container);
        ICondition Copy();
        void Save(ISaveRegisterController p_register);
        void Load(ILoadRegisterController p_register);
    }
}
