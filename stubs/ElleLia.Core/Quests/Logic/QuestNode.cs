// Stand-in for the core framework's quest node: a quest step asset run by a quest runner.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// A quest step. Its public entry points call the protected overrides; it reports progress
    /// through <see cref="OnUpdate"/> and completion through <see cref="OnProcess"/>.
    /// </summary>
    public abstract class QuestNode : ScriptableObject
    {
        [SerializeField] private LocalizedString _objective;

        /// <summary>
        /// Raised when the step's progress (and objective text) changes.
        /// </summary>
        public event Action<QuestNode> OnUpdate;

        /// <summary>
        /// Raised when the step is complete.
        /// </summary>
        public event Action<QuestNode> OnProcess;

        public void Initialize(IObjectContainer p_player)
        {
            OnInitialize(p_player);
        }

        public void Enable(IObjectContainer p_player)
        {
            OnEnabled(p_player);
        }

        public void Disable(IObjectContainer p_player)
        {
            OnDisabled(p_player);
        }

        public void Reset()
        {
            ResetData();
        }

        /// <summary>
        /// The localized objective formatted with <see cref="GetLocalizedArgs"/>.
        /// </summary>
        public virtual string GetObjectiveText()
        {
            return string.Format(_objective.GetLocalizedString(), GetLocalizedArgs());
        }

        /// <summary>
        /// Writes the node into a runtime register of <paramref name="p_register"/> when the node has a register GUID.
        /// </summary>
        public void Save(ISaveRegisterController p_register)
        {
            string l_guid = SaveRegisterGuid();
            if (l_guid == null)
            {
                return;
            }

            Guid l_id = p_register.CreateRuntimeRegister(l_guid);
            p_register.SubscribeRuntimeRegisterSaveCallback(l_id, OnSave);
        }

        /// <summary>
        /// Reads the node from its runtime register (the child of <paramref name="p_register"/> with the node's register GUID).
        /// </summary>
        public void Load(ILoadRegisterController p_register)
        {
            string l_guid = SaveRegisterGuid();
            if (l_guid == null)
            {
                return;
            }

            p_register.SubscribeRuntimeRegisterLoadCallback(x =>
            {
                if (x.Definition.Guid == l_guid)
                {
                    OnLoad(x);
                }
            });
        }

        protected virtual void OnInitialize(IObjectContainer p_player)
        {
        }

        protected virtual void OnEnabled(IObjectContainer p_player)
        {
        }

        protected virtual void OnDisabled(IObjectContainer p_player)
        {
        }

        protected virtual void ResetData()
        {
        }

        protected virtual object[] GetLocalizedArgs()
        {
            return Array.Empty<object>();
        }

        /// <summary>
        /// The GUID of the node's save register, or null when the node saves nothing.
        /// </summary>
        protected abstract string SaveRegisterGuid();

        protected virtual void OnSave(ISaveRegisterController p_register)
        {
        }

        protected virtual void OnLoad(ILoadRegisterController p_register)
        {
        }

        protected void PublishOnUpdate()
        {
            OnUpdate?.Invoke(this);
        }

        protected void PublishOnProcess()
        {
            OnProcess?.Invoke(this);
        }
    }
}
