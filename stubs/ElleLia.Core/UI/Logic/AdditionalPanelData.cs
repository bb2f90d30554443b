// Stand-in for the studio framework's extra panel settings, plus its drag options and common panel names.
using System;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Extra settings of a panel.
    /// </summary>
    [Serializable]
    public class AdditionalPanelData
    {
        public float FadeInTime;
    }

    /// <summary>
    /// Drag-and-drop settings (none are needed here).
    /// </summary>
    [Serializable]
    public class DragOptions
    {
    }

    /// <summary>
    /// Names of panels shared across modules.
    /// </summary>
    public static class CommonNames
    {
        public const string PLAYER_SCREEN_UI = "PlayerScreenUI";
    }
}
