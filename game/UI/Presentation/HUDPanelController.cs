using ElleLia.Core.UI.Logic;

namespace ElleLia.VF.UI.Presentation
{
    /// <summary>
    /// The gameplay HUD; shown from the start and hidden by full-screen panels.
    /// </summary>
    public class HUDPanelController : PanelController
    {
        public HUDPanelController(ref PanelControllerBaseData p_baseData) : base(ref p_baseData) { }

        public override void OnStart()
        {
            base.OnStart();
            ShowHidePanel(true);
        }
    }
}
