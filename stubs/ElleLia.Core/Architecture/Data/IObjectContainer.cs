// Stand-in for the studio framework's object container: the managers of one GameObject.
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Container of one scene object.
    /// </summary>
    public interface IObjectContainer : IContainer
    {
        GameObject GameObject { get; }

        ISceneContainer Scene { get; }

        /// <summary>
        /// Unique ID of the object.
        /// </summary>
        string Guid { get; }
    }
}
