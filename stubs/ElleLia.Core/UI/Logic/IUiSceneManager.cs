// Stand-in for the studio framework's scene UI manager interface.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Holds the scene's panel controllers.
    /// </summary>
    public interface IUiSceneManager : ILogicManager<ISceneContainer>
    {
        /// <summary>
        /// First panel of type <typeparamref name="T"/> named <paramref name="p_name"/> (any name when null), or null.
        /// </summary>
        T GetPanel<T>(string p_name = null) where T : PanelController;
    }
}
