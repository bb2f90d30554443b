// Stand-in for the studio framework's coroutine runner: steps routines once per frame.
using System.Collections;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Management.Logic
{
    /// <summary>
    /// Runs a routine up to its first yield at once, then one step per frame. A yielded
    /// <see cref="CustomYieldInstruction"/> waits while it keeps waiting; a yielded IEnumerator runs nested.
    /// </summary>
    public class CoroutinesProjectManager : LogicManager<IProjectContainer>, ICoroutinesProjectManager, ITickElement
    {
        /// <summary>
        /// Each running routine as a stack of nested enumerators.
        /// </summary>
        private readonly List<Stack<IEnumerator>> _routines = new List<Stack<IEnumerator>>();

        public CoroutinesProjectManager(IProjectContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        /// <summary>
        /// Starts the routine; <paramref name="p_owner"/> is not used by this stand-in.
        /// </summary>
        public void StartCoroutine(IEnumerator p_routine, object p_owner)
        {
            Stack<IEnumerator> l_routine = new Stack<IEnumerator>();
            l_routine.Push(p_routine);

            if (Step(l_routine))
            {
                _routines.Add(l_routine);
            }
        }

        public void TickElement()
        {
            foreach (Stack<IEnumerator> l_routine in _routines.ToArray())
            {
                if (!Step(l_routine))
                {
                    _routines.Remove(l_routine);
                }
            }
        }

        /// <summary>
        /// Runs the routine until it yields for a frame; false when it has finished.
        /// </summary>
        private static bool Step(Stack<IEnumerator> p_routine)
        {
            while (p_routine.Count > 0)
            {
                IEnumerator l_current = p_routine.Peek();

                if (l_current is CustomYieldInstruction l_instruction)
                {
                    if (l_instruction.keepWaiting)
                    {
                        return true;
                    }

                    p_routine.Pop();
                    continue;
                }

                if (!l_current.MoveNext())
                {
                    p_routine.Pop();
                    continue;
                }

                if (l_current.Current is IEnumerator l_nested)
                {
                    p_routine.Push(l_nested);

                    if (l_nested is CustomYieldInstruction)
                    {
                        return true;
                    }

                    continue;
                }

                return true;
            }

            return false;
        }
    }
}
