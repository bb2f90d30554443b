// Stand-in for the studio framework's panel controller base class.
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Logic of one UI panel, shown and hidden through <see cref="ShowHidePanel"/>.
    /// </summary>
    public abstract class PanelController
    {
        protected PanelController(ref PanelControllerBaseData p_baseData)
        {
            PanelName = p_baseData.PanelName;
            SceneContainer = p_baseData.SceneContainer;
            PanelReferences = p_baseData.PanelReferences ?? new PanelReferences();
            AdditionalPanelData = p_baseData.AdditionalPanelData ?? new AdditionalPanelData();
            SubPanels = p_baseData.SubPanels ?? new Dictionary<string, PanelController>();
        }

        public string PanelName { get; }

        public ISceneContainer SceneContainer { get; }

        public PanelReferences PanelReferences { get; }

        public AdditionalPanelData AdditionalPanelData { get; }

        /// <summary>
        /// Sub-panels by panel name.
        /// </summary>
        public IReadOnlyDictionary<string, PanelController> SubPanels { get; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// Shows an inactive panel (pre-activation, active, activation) or hides an active one
        /// (pre-deactivation, inactive, deactivation); otherwise does nothing. Fades are instant here.
        /// </summary>
        public void ShowHidePanel(bool p_show, float p_fadeDuration = 0f, bool p_isAdditional = false)
        {
            if (p_show == IsActive)
            {
                return;
            }

            if (p_show)
            {
                PreActivationLogic();
                IsActive = true;
                ActivationLogic();
            }
            else
            {
                PreDeactivationLogic();
                IsActive = false;
                DeactivationLogic();
            }
        }

        /// <summary>
        /// Called once every panel of the scene exists.
        /// </summary>
        public virtual void OnStart() { }

        public virtual void OnLocaleChanged() { }

        public virtual void PreActivationLogic() { }

        public virtual void ActivationLogic() { }

        public virtual void PreDeactivationLogic() { }

        public virtual void DeactivationLogic() { }

        /// <summary>
        /// There is no cursor here: does nothing.
        /// </summary>
        protected void SetCursorAvailability(bool p_available) { }
    }
}
