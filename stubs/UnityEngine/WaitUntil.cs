// Stand-in for the engine's WaitUntil: waits until a condition holds.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Coroutine wait until the predicate returns true.
    /// </summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> p_predicate) => _predicate = p_predicate;

        public override bool keepWaiting => !_predicate();
    }
}
