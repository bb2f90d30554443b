/*
 * Spawns pouch objects from a prefab in front of the main camera and batches items through one
 * pending ItemsTransaction. CreateOrGetTransaction starts or returns that transaction and can
 * spawn its pouch straight away. ResolveTransaction moves the collected stacks into that pouch, or
 * into a newly created one, then disposes and clears both fields so the next call starts fresh.
 * InitializeElement caches the camera transform and must run before any pouch is placed in front
 * of the player.
 */
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Pouches.Logic
{
    public class PouchesSceneManager: LogicManager<ISceneContainer>, IPouchesSceneManager
    {
        private readonly GameObject _pouchPrefab = null;
        
        /// <summary>
        /// Cached in InitializeElement; CreatePouch with placement in front of the player needs it
        /// set.
        /// </summary>
        private Transform                        _cameraTransform          = null;
        /// <summary>
        /// Pouch tied to the pending transaction; it stays null when the transaction was created
        /// without an immediate pouch.
        /// </summary>
        private IInventoryObjectManager          _transactionPouchInventory = null;
        private ItemsTransaction                 _transaction              = null;

        public PouchesSceneManager(ISceneContainer p_container, GameObject p_pouchPrefab) : base(p_container)
        {
            _pouchPrefab = p_pouchPrefab;
        }
        
        public void InitializeElement()
        {
            _cameraTransform = Camera.main.transform;
        }

        public void DisposeElement()
        {
            _transaction?.Dispose();
        }

        /// <summary>
        /// When a transaction already exists it is returned as is, and the flag is ignored, so only
        /// the first call decides whether a pouch is spawned.
        /// </summary>
        public ItemsTransaction CreateOrGetTransaction(bool p_createPouchImmediately = true)
        {
            if (_transaction != null)
                return _transaction;

            _transaction = new ItemsTransaction(Container);
            
            if (p_createPouchImmediately)
                _transactionPouchInventory = CreatePouch();

            return _transaction;
        }

        public void ResolveTransaction()
        {
            if (_transaction == null)
                return;

            // Snapshot taken with ToArray because the transaction is disposed right after.
            ItemStack[] items =  _transaction.ItemsStacks.ToArray();

            if (_transactionPouchInventory != null)
                AddItemsToPouchInventory(items);
            else
                CreatePouch(items);

            _transaction.Dispose();
            _transaction = null;
            _transactionPouchInventory = null;
        }

        private void AddItemsToPouchInventory(ItemStack[] p_itemsStacks)
        {
            foreach (ItemStack itemStack in p_itemsStacks)
            {
                _transactionPouchInventory.Add(itemStack);
            }
        }

        public IInventoryObjectManager CreatePouch(bool p_createInFrontOfPlayer = true)
        {
            IInventoryObjectManager pouch = Container.InstantiatePrefabForManager<IInventoryObjectManager>(_pouchPrefab);
            
            if (p_createInFrontOfPlayer)
            {
                // One unit along the camera's forward; for example, a camera at (0, 1.7, 0) facing
                // +Z puts the pouch at (0, 1.7, 1).
                Vector3 posInFrontOfCamera = _cameraTransform.position + _cameraTransform.forward;
                pouch.Container.GameObject.transform.position = posInFrontOfCamera;
            }

            return pouch;
        }

        public IInventoryObjectManager CreatePouch(ItemReference[] p_itemsReferences, bool p_createInFrontOfPlayer = true)
        {
            // Each overload spawns an empty pouch through the base CreatePouch and then fills it.
            IInventoryObjectManager pouch = CreatePouch(p_createInFrontOfPlayer);

            foreach (ItemReference itemReference in p_itemsReferences)
            {
                pouch.Add(itemReference);
            }

            return pouch;
        }
        
        public IInventoryObjectManager CreatePouch(ItemStack[] p_itemStacks, bool p_createInFrontOfPlayer = true)
        {
            IInventoryObjectManager pouch = CreatePouch(p_createInFrontOfPlayer);

            foreach (ItemStack itemStack in p_itemStacks)
            {
                pouch.Add(itemStack);
            }

            return pouch;
        }

        public IInventoryObjectManager CreatePouch(Item p_item, int p_amount = 1, bool p_createInFrontOfPlayer = true)
        {
            IInventoryObjectManager pouch = CreatePouch(p_createInFrontOfPlayer);

            pouch.Add(p_item, p_amount);

            return pouch;
        }
    }
}
