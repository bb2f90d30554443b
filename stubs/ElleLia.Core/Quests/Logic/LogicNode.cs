// Stand-in for the core framework's logic node: a quest graph step that runs once and continues.
using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// A quest graph step that does its work when executed and reports through <see cref="OnProcess"/>.
    /// </summary>
    public abstract class LogicNode : ScriptableObject
    {
        /// <summary>
        /// Raised when the node is done and the graph may continue.
        /// </summary>
        public event Action<LogicNode> OnProcess;

        public void Execute(IObjectContainer p_player)
        {
            OnExecute(p_player);
        }

        protected abstract void OnExecute(IObjectContainer p_player);

        /// <summary>
        /// The GUID of the node's save register, or null when the node saves nothing.
        /// </summary>
        protected abstract string SaveRegisterGuid();

        protected void PublishOnProcess()
        {
            OnProcess?.Invoke(this);
        }
    }
}
