using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Audio.Logic;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Logic;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Manager for all lootable objects in scene.
    /// </summary>
    internal class LootableObjectManager : LogicManager<IObjectContainer>, ILootableObjectManager
    {
        /// <summary>
        /// Game object (cover) that will be rotated.
        /// </summary>
        [CanBeNull]
        private readonly Transform _cover;

        /// <summary>
        /// Loot data.
        /// </summary>
        private readonly LootData[] _loot;
        
        /// <summary>
        /// Meant to be used if lootable object has target manager overridable inventory.
        /// </summary>
        private readonly bool _nonOverridableInventory = false;
        
        /// <summary>
        /// Custom name of the looting.
        /// </summary>
        private readonly string _overrideName;

        /// <summary>
        /// Scene audio manager.
        /// </summary>
        private readonly ISceneAudioManager _audioManager;
        
        /// <summary>
        /// Called when lootable is emptied of items.
        /// </summary>
        public event Action OnLootableEmptied;

        /// <summary>
        /// Called when the actual looting interaction happens.
        /// </summary>
        public event Action OnLootingInteraction;

        /// <summary>
        /// Called on interactable update.
        /// </summary>
        public event Action OnInteractableUpdate;

        /// <summary>
        /// Inventory manager.
        /// </summary>
        private IInventoryObjectManager _inventory = null;

        /// <summary>
        /// Display name of the interactable.
        /// </summary>
        public string InteractableName
        {
            // An empty or null override falls back to the localized lootable name from the config.
            get
            {
                if (string.IsNullOrEmpty(_overrideName))
                {
                    return Config.LootableName.GetLocalizedString();
                }
                
                return _overrideName;
            }
        }

        /// <summary>
        /// Interaction definition.
        /// </summary>
        public InteractionDefinitionSO InteractionDefinition { get; }

        /// <summary>
        /// Config SO.
        /// </summary>
        public LootableObjectConfigSO Config { get; }
        
        /// <summary>
        /// Current looting interaction.
        /// </summary>
        public Looting Looting { get; private set; }

        /// <summary>
        /// Inventory meant to be used instead of _inventory.
        /// </summary>
        public IInventoryObjectManager OverridenInventory { get; set; }
        
        /// <summary>
        /// Current inventory.
        /// </summary>
        public IInventoryObjectManager Inventory
        {
            get
            {
                // The overridden inventory wins unless this lootable was marked non-overridable,
                // or no override is set.
                if (!_nonOverridableInventory && OverridenInventory != null)
                {
                    return OverridenInventory;
                }

                return _inventory;
            }
        }
        
        /// <summary>
        /// Returns whether lootable can be selected for interaction.
        /// </summary>
        public bool CanBeSelected => Looting == null && IsActive && !_isOpeningOrClosing && (Config.CanBeLootedIfEmpty || !Inventory.IsEmpty);

        /// <summary>
        /// Returns whether lootable object is active.
        /// </summary>
        public bool IsActive => _isActive;

        /// <summary>
        /// Returns whether lootable in right now opened.
        /// </summary>
        public bool IsOpened => _isOpened;

        /// <summary>
        /// Indicated whether the object is active.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Indicates whether the object is playing open/close animation right now,
        /// it's false when used without animations.
        /// </summary>
        private bool _isOpeningOrClosing;

        /// <summary>
        /// True if lootable object is opened.
        /// </summary>
        private bool _isOpened;

        /// <summary>
        /// Detectable transform for sensor.
        /// </summary>
        public Transform DetectableTransform => Container.GameObject.transform;

        /// <summary>
        /// Root transform.
        /// </summary>
        public Transform RootTransform => DetectableTransform;

        /// <summary>
        /// The object starts active, closed and not animating.
        /// </summary>
        public LootableObjectManager(IObjectContainer p_container, LootableObjectConfigSO p_con, LootData[] p_loot, bool p_nonOverridableInventory, Transform p_cover,
            string p_overridenName = "") : base(p_container)
        {
            Config = p_con;
            _loot = p_loot;
            _cover = p_cover;
            _nonOverridableInventory = p_nonOverridableInventory;
            _overrideName = p_overridenName;

            InteractionsDatabaseSO interactionDatabase = Container.Scene.Project.Databases.GetElement<InteractionsDatabaseSO>();
            // The interaction definition is fetched by a fixed ID from the interactions database.
            InteractionDefinition = interactionDatabase.GetElementByID(458753u);

            SetActive(true);
            _isOpeningOrClosing = false;
            _isOpened = false;

            _audioManager = Container.Scene.GetElement<ISceneAudioManager>();
        }

        public void InitializeElement()
        {
            // Caches this object's own inventory and fills it with the configured loot.
            _inventory = Container.GetElement<IInventoryObjectManager>();

            _loot.SetLoot(Container.GetElement<IInventoryObjectManager>());
        }

        public void SetActive(bool p_active)
        {
            _isActive = p_active;
        }

        /// <summary>
        /// Refuses when inactive, when the instigator has no inventory, or when the lootable is
        /// empty and empty looting is disallowed. On success it stores the interaction in Looting,
        /// which blocks CanBeSelected until the interaction finishes.
        /// </summary>
        public bool TryCreateInteraction(IInteractionObjectManager p_insitgator, RaycastHit p_hit,
            out Interaction.Logic.Interaction p_interaction)
        {
            p_interaction = null;

            if (!_isActive)
            {
                return false;
            }

            // The false argument is passed to GetElement here, and the null check below relies on
            // that.
            IInventoryObjectManager inventory = p_insitgator.Container.GetElement<IInventoryObjectManager>(false);
            if (inventory == null)
            {
                return false;
            }

            if (!Config.CanBeLootedIfEmpty && Inventory.IsEmpty)
            {
                return false;
            }

            Looting = new Looting(p_insitgator, inventory, this);
            p_interaction = Looting;

            return true;
        }

        /// <summary>
        /// Open/close handling is wired only when the instigator carries the "Player" tag. Without
        /// it the lid never opens and Looting is never cleared here.
        /// </summary>
        public void AssignToInteraction()
        {
            if (Looting.InstigatorInventory.Container.GameObject.CompareTag("Player"))
            {
                Looting.OnStartInteraction += PlayerStartLooting;
                Looting.OnFinishInteraction += PlayerFinishLooting;
            }

            if (!Config.CanBeLootedIfEmpty)
            {
                // Listens on whichever inventory is current at this moment. A later change to
                // OverridenInventory is not followed. Removing first keeps one handler however
                // often the lootable is looted.
                Inventory.OnInventoryUpdate -= CheckIfEmpty;
                Inventory.OnInventoryUpdate += CheckIfEmpty;
            }
        }

        /// <summary>
        /// Checks if inventory is empty.
        /// </summary>
        private void CheckIfEmpty()
        {
            if (!Inventory.IsEmpty)
            {
                return;
            }

            // Emptied is raised only during an active looting while the container is open.
            if (Looting != null && _isOpened)
            {
                OnLootableEmptied?.Invoke();
            }
        }

        /// <summary>
        /// Toggles the opened state, which opens on start and closes on finish.
        /// </summary>
        private void PlayerStartLooting()
        {
            SetLootable();
        }

        private void PlayerFinishLooting()
        {
            SetLootable();

            // Cleared before the destroy check, so the object becomes selectable again if it
            // survives.
            Looting = null;

            if (Config.DestroyWhenEmpty && Inventory.IsEmpty)
            {
                GameObject.Destroy(Container.GameObject);
            }
            
            OnInteractableUpdate?.Invoke();
        }

        /// <summary>
        /// Set lootable to be lootable.
        /// </summary>
        private void SetLootable()
        {
            // Toggled rather than set, so start and finish must arrive strictly in pairs.
            _isOpened = !_isOpened;

            // Animation runs only when a cover exists and the config enables it. Otherwise looting
            // runs at once with no sound.
            if (_cover != null && Config.UseOpenAnim)
            {
                float angle = _isOpened ? Config.OpenAngle : 0f;
                float time = _isOpened ? Config.OpenTime : Config.CloseTime;
                
                // Stays true until the tween completes, which keeps CanBeSelected false during the
                // animation.
                _isOpeningOrClosing = true;

                _cover.DOLocalRotate(new Vector3(angle, 0f, 0f), time)
                      .onComplete += ExecuteLooting;

                if (_isOpened)
                {
                    _audioManager.Post(Config.OpenSfx, Container.GameObject);
                }
                else
                {
                    _audioManager.Post(Config.CloseSfx, Container.GameObject);
                }
            }
            else
            {
                ExecuteLooting();
            }
        }

        /// <summary>
        /// Need to call after looting was actually completed.
        /// </summary>
        private void ExecuteLooting()
        {
            // Runs for both opening and closing. The looting event fires only when the container
            // ends up opened.
            _isOpeningOrClosing = false;

            if (IsOpened)
            {
                OnLootingInteraction?.Invoke();
            }
        }
    }
}
