/*
 * Zenject installer asset that binds IPouchesSceneManager to a single PouchesSceneManager, passes
 * it the serialized pouch prefab as an argument, and creates it eagerly.
 */
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Pouches.Logic
{
    [CreateAssetMenu(menuName = "Installers/Items/Inventory/Pouches", fileName = "Pouches_Scene_Installer")]
    public class PouchesSceneInstaller: ScriptableObjectInstaller
    {
        [SerializeField] private GameObject _pouchPrefab = null;
        
        public override void InstallBindings()
        {
            Container
                .Bind<IPouchesSceneManager>()
                .To<PouchesSceneManager>()
                .AsSingle()
                .WithArguments(_pouchPrefab)
                .NonLazy();
        }
    }
}
