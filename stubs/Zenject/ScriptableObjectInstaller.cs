// Stand-in for Zenject's ScriptableObjectInstaller: an asset that adds bindings to a container.
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Asset installing bindings into Container.
    /// </summary>
    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        /// <summary>
        /// The container to bind into; set by whoever runs the installer.
        /// </summary>
        public DiContainer Container { get; set; }

        public abstract void InstallBindings();
    }

    /// <summary>
    /// Typed form of ScriptableObjectInstaller.
    /// </summary>
    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }
}
