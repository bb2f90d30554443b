// Stand-in for the studio framework's scene container: scene managers and the scene's object containers.
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Container of one scene.
    /// </summary>
    public interface ISceneContainer : IContainer
    {
        IProjectContainer Project { get; }

        /// <summary>
        /// Started object containers of this scene.
        /// </summary>
        IReadOnlyList<IObjectContainer> Objects { get; }

        /// <summary>
        /// Instantiates the prefab, starts its object container and returns its <typeparamref name="T"/> element.
        /// </summary>
        T InstantiatePrefabForManager<T>(GameObject p_prefab) where T : class;
    }
}
