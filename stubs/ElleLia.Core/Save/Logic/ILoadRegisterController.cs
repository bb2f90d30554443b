// Stand-in for the core framework's save register reader interface.
using System;
using ElleLia.Core.Save.Data;

namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// Reads values by index and the runtime child registers of a loaded register.
    /// </summary>
    public interface ILoadRegisterController
    {
        /// <summary>
        /// Returns the value stored at <paramref name="p_index"/>, or default when there is none.
        /// </summary>
        T GetValue<T>(int p_index);

        RegisterDefinitionSO Definition { get; }

        /// <summary>
        /// Runs <paramref name="p_callback"/> once per runtime child register, in saved order.
        /// </summary>
        void SubscribeRuntimeRegisterLoadCallback(Action<ILoadRegisterController> p_callback);
    }
}
