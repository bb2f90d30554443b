// Stand-in for the studio framework's frame hook: a hidden MonoBehaviour whose Update ticks a container.
using System;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Calls a container's tick on every engine frame.
    /// </summary>
    internal class ContainerRunner : MonoBehaviour
    {
        private Action _onUpdate;
        private Action _onDestroy;

        /// <summary>
        /// Makes a new GameObject whose runner calls <paramref name="p_onUpdate"/> each frame and
        /// <paramref name="p_onDestroy"/> when it is destroyed.
        /// </summary>
        public static void Create(string p_name, Action p_onUpdate, Action p_onDestroy = null)
        {
            ContainerRunner l_runner = new GameObject(p_name).AddComponent<ContainerRunner>();
            l_runner._onUpdate = p_onUpdate;
            l_runner._onDestroy = p_onDestroy;
        }

        private void Update()
        {
            _onUpdate?.Invoke();
        }

        private void OnDestroy()
        {
            _onDestroy?.Invoke();
        }
    }
}
