// Stand-in for the core framework's save register writer interface.
using System;
using ElleLia.Core.Save.Data;

namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// Writes values by index and creates runtime child registers whose content is written by callbacks.
    /// </summary>
    public interface ISaveRegisterController
    {
        void SetValue<T>(int p_index, T p_value);
        Guid CreateRuntimeRegister(string p_definitionGuid);
        Guid CreateRuntimeRegister(RegisterDefinitionSO p_definition);

        /// <summary>
        /// Runs <paramref name="p_callback"/> on the child register when the register tree is written.
        /// </summary>
        void SubscribeRuntimeRegisterSaveCallback(Guid p_register, Action<ISaveRegisterController> p_callback);

        /// <summary>
        /// Removes every runtime child register and its save callbacks.
        /// </summary>
        void RemoveAllRuntimeElements();
    }
}
