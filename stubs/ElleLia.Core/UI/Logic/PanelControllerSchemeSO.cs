// Stand-in for the studio framework's panel scheme asset, which builds a panel controller.
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Asset describing a panel: its name, sub-panels and settings; builds the panel's controller.
    /// </summary>
    public abstract class PanelControllerSchemeSO : ScriptableObject
    {
        [SerializeField]
        private string _panelName = null;

        [SerializeField]
        private PanelControllerSchemeSO[] _subPanels = null;

        [SerializeField]
        private AdditionalPanelData _additionalData = null;

        public string PanelName => _panelName;

        public PanelControllerSchemeSO[] SubPanels => _subPanels;

        internal AdditionalPanelData AdditionalData => _additionalData;

        public abstract PanelController CreatePanelController(ref PanelControllerBaseData p_baseData);
    }
}
