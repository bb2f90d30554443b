// Stand-in for the studio framework's panel construction data.
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// What the UI manager hands to a scheme to build its panel controller.
    /// </summary>
    public struct PanelControllerBaseData
    {
        public string PanelName;
        public ISceneContainer SceneContainer;
        public PanelReferences PanelReferences;
        public AdditionalPanelData AdditionalPanelData;

        /// <summary>
        /// The already built sub-panels, by panel name.
        /// </summary>
        public Dictionary<string, PanelController> SubPanels;
    }
}
