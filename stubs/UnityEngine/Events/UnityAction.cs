// Stand-in for the engine's UnityAction delegates: event listener callbacks.
namespace UnityEngine.Events
{
    /// <summary>
    /// Parameterless listener.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// One-argument listener.
    /// </summary>
    public delegate void UnityAction<T0>(T0 p_arg0);
}
