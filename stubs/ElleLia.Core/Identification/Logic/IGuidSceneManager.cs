// Stand-in for the studio framework's GUID lookup manager interface.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Identification.Logic
{
    /// <summary>
    /// Finds the scene's object containers by GUID.
    /// </summary>
    public interface IGuidSceneManager : ILogicManager<ISceneContainer>
    {
        /// <summary>
        /// The object container with this GUID, or null.
        /// </summary>
        IObjectContainer ResolveGuid(string p_guid);
    }
}
