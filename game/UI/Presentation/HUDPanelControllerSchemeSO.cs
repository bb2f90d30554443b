/*
 * Scheme asset, made from the UI/Gameplay asset menu, whose factory method builds a
 * HUDPanelController from the base data passed by reference.
 */
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.UI.Presentation
{
    /// <summary>
    /// Creates the HUD panel.
    /// </summary>
    [CreateAssetMenu(menuName = "UI/Gameplay/HUD Panel Scheme")]
    public class HUDPanelControllerSchemeSO : PanelControllerSchemeSO
    {
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new HUDPanelController(ref p_baseData);
        }
    }
}
