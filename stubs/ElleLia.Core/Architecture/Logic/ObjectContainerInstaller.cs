// Stand-in for the studio framework's object installer component: builds managers into its object container.
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Component that builds managers into the <see cref="ObjectContainer"/> on the same GameObject.
    /// </summary>
    public abstract class ObjectContainerInstaller : MonoBehaviour
    {
        public IObjectContainer Container { get; internal set; }

        /// <summary>
        /// Presentation installers run after all logic installers.
        /// </summary>
        internal virtual bool IsPresentation => false;

        public abstract void Install();
    }
}
