// Stand-in for the studio framework's GUID lookup manager.
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Identification.Logic
{
    /// <summary>
    /// Finds an object container of the scene by its GUID.
    /// </summary>
    public class GuidSceneManager : LogicManager<ISceneContainer>, IGuidSceneManager
    {
        public GuidSceneManager(ISceneContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        public IObjectContainer ResolveGuid(string p_guid)
        {
            return Container.Objects.FirstOrDefault(x => x.Guid == p_guid);
        }
    }
}
