// Stand-in for the engine's CustomYieldInstruction: a coroutine wait that lasts while keepWaiting is true.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Yielded from a coroutine to wait while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
