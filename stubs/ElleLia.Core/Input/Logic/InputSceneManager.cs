// Stand-in for the studio framework's scene input manager.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// Gives the UI input layout, whose actions perform only while some <see cref="EnableUiInput"/> subscriber returns true.
    /// </summary>
    public class InputSceneManager : LogicManager<ISceneContainer>, IInputSceneManager
    {
        public InputSceneManager(ISceneContainer p_container) : base(p_container)
        {
            UiInputLayout = new UiInputLayout(IsUiInputEnabled);
        }

        public event Func<bool> EnableUiInput;

        public UiInputLayout UiInputLayout { get; }

        public void InitializeElement() { }

        private bool IsUiInputEnabled()
        {
            if (EnableUiInput == null)
            {
                return false;
            }

            foreach (Func<bool> l_subscriber in EnableUiInput.GetInvocationList())
            {
                if (l_subscriber())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
