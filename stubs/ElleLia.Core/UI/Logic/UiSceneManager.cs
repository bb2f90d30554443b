// Stand-in for the studio framework's scene UI manager: builds the panels from their schemes.
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Data;
using UnityEngine.Localization.Settings;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Builds a panel controller from each scheme when the scene starts and forwards locale changes to them.
    /// </summary>
    public class UiSceneManager : LogicManager<ISceneContainer>, IUiSceneManager
    {
        private readonly PanelControllerSchemeSO[] _schemes;
        private readonly List<PanelController> _panels = new List<PanelController>();

        public UiSceneManager(ISceneContainer p_container, params PanelControllerSchemeSO[] p_schemes) : base(p_container)
        {
            _schemes = p_schemes ?? new PanelControllerSchemeSO[0];
            LocalizationSettings.SelectedLocaleChanged += HandleLocaleChanged;
        }

        public void InitializeElement() { }

        public T GetPanel<T>(string p_name = null) where T : PanelController
        {
            return _panels.OfType<T>().FirstOrDefault(x => p_name == null || x.PanelName == p_name);
        }

        /// <summary>
        /// Builds every panel (sub-panels first), then calls OnStart on each. The scene calls it after its objects installed.
        /// </summary>
        internal void BuildPanels()
        {
            foreach (PanelControllerSchemeSO l_scheme in _schemes)
            {
                Build(l_scheme);
            }

            foreach (PanelController l_panel in _panels.ToArray())
            {
                l_panel.OnStart();
            }
        }

        private PanelController Build(PanelControllerSchemeSO p_scheme)
        {
            Dictionary<string, PanelController> l_subPanels = new Dictionary<string, PanelController>();

            foreach (PanelControllerSchemeSO l_subScheme in p_scheme.SubPanels ?? new PanelControllerSchemeSO[0])
            {
                l_subPanels[l_subScheme.PanelName] = Build(l_subScheme);
            }

            PanelControllerBaseData l_data = new PanelControllerBaseData
            {
                PanelName = p_scheme.PanelName,
                SceneContainer = Container,
                PanelReferences = new PanelReferences(),
                AdditionalPanelData = p_scheme.AdditionalData,
                SubPanels = l_subPanels
            };

            PanelController l_panel = p_scheme.CreatePanelController(ref l_data);
            _panels.Add(l_panel);

            return l_panel;
        }

        private void HandleLocaleChanged(string p_locale)
        {
            foreach (PanelController l_panel in _panels.ToArray())
            {
                l_panel.OnLocaleChanged();
            }
        }
    }
}
