// Stand-in for the studio framework's scene input manager interface.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// Holds the scene's input layouts.
    /// </summary>
    public interface IInputSceneManager : ILogicManager<ISceneContainer>
    {
        /// <summary>
        /// UI input is on while any subscriber returns true.
        /// </summary>
        event Func<bool> EnableUiInput;

        UiInputLayout UiInputLayout { get; }
    }
}
