using ElleLia.VF.Items.Inventory.Data;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Installer for Inventory scene.
    /// </summary>
    [CreateAssetMenu(menuName = "Installers/Inventory/Logic/Inventory Scene Installer")]
    public class InventorySceneInstaller : ScriptableObjectInstaller<InventorySceneInstaller>
    {
        /// <summary>
        /// Config for inventory scene.
        /// </summary>
        [SerializeField]
        private InventorySceneConfigSO _config = null;

        /// <summary>
        /// Installs bindings in the given container.
        /// </summary>
        public override void InstallBindings()
        {
            // Bound as a single shared instance with the config passed in, and created eagerly at
            // install time so it exists before anything resolves it.
            Container.Bind<IInventorySceneManager>().To<InventorySceneManager>().AsSingle().WithArguments(_config)
                     .NonLazy();
        }
    }
}
