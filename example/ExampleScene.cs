/*
 * Builds in code the assets and one scene that a scene file would hold: item categories and
 * schemes, the inventory config with its overload effect, the project container with its
 * databases, the scene container with its installers, and the player, chest and camera objects.
 * Construction follows dependencies: project managers take Project, scene managers take Scene, and
 * both containers exist before the objects that need them. The constructor only builds; Start runs
 * the scene, and RunFrames drives it forward frame by frame. Get and Panel look up logic managers
 * and UI panels. Unload destroys every object.
 */
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Audio.Logic;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Effects.Logic;
using ElleLia.Core.Identification.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Localization.Logic;
using ElleLia.Core.Management.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Statistics.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Core.Time.Data;
using ElleLia.Core.Time.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Pouches.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using ElleLia.VF.Items.Presentation;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.UI.Presentation;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

namespace ElleLia.VF.Example
{
    /// <summary>
    /// Plays the editor's part: builds the assets and one scene from the module's real installers,
    /// schemes and configs, as a scene file would hold them. Build, adjust if needed, then Start.
    /// </summary>
    public class ExampleScene
    {
        /// <summary>
        /// Health and speed IDs tie the schemes and effects to the statistics that Statistics
        /// installs: the apple restores HEALTH_STAT_ID and the overload effect modifies
        /// SPEED_STAT_ID, so these values must match on both sides.
        /// </summary>
        public const uint HEALTH_STAT_ID = 196610u;
        public const uint SPEED_STAT_ID = 196611u;
        /// <summary>
        /// Public so callers can fetch the player's inventory panel through Panel with the same
        /// name that Panels registers.
        /// </summary>
        public const string PLAYER_INVENTORY_PANEL = "PlayerInventory";

        public ProjectContainer Project { get; }
        public SceneContainer Scene { get; }
        /// <summary>
        /// Public fields rather than getters, so callers can adjust the schemes after construction
        /// and before Start.
        /// </summary>
        public ItemSchemeSO Coin, Apple, RottenApple, Sword, Potion, Bottle;
        public ItemCategorySO Food, Weapons, Misc;
        public InventorySceneConfigSO Config { get; }
        public LootableObjectConfigSO ChestConfig { get; }
        public GameObject Player { get; }
        public GameObject Chest { get; }
        public GameObject Camera { get; }
        public GameObject PouchPrefab { get; }
        /// <summary>
        /// Its configurations hold a Normal mode at scale 1 and a Fast mode at scale 4.
        /// </summary>
        public TimeProjectManager Time { get; }
        public SaveProjectManager Save { get; }

        /// <summary>
        /// Builds the scene without starting it; the seed makes the chest's loot the same every run.
        /// </summary>
        public ExampleScene(int p_seed = 7)
        {
            // Seeds the global generator before any object exists, so every draw made afterwards
            // follows from p_seed.
            Random.InitState(p_seed);

            Food = Category("food");
            Weapons = Category("weapons");
            Misc = Category("misc");
            // The coin's element ID is InventoryUIController.SILVER_GUID, and the same scheme is
            // set as the config's currency item below.
            Coin = Scheme(InventoryUIController.SILVER_GUID, "coin", 0.01f, 1, true, Misc);
            RottenApple = Scheme(65542u, "rotten_apple", 0.2f, 0, true, Food);
            Apple = Scheme(65538u, "apple", 0.2f, 3, true, Food);
            // A perished apple becomes a rotten apple once a perish time of 600 has passed.
            Apple.Perish.PerishedScheme = RottenApple;
            Apple.Perish.PerishTime = 600f;
            // The restored statistic is addressed by HEALTH_STAT_ID. With health at 40 of 100 (see
            // Statistics), a ValueToAdd of 20 brings it to 60.
            Apple.UsableData.RestoredStatistics = new[] { new ExStatModifiersReference { ExStatID = new UintID(HEALTH_STAT_ID), ValueToAdd = 20f } };
            // The usable flag is a private serialized field, so it is set by name; without it the
            // apple would carry UsableData without being marked usable.
            SerializedFields.Set(Apple, "_usable", true);
            Sword = Scheme(65539u, "sword", 4f, 40, false, Weapons);
            Sword.Durability.HasDurability = true;
            Bottle = Scheme(65541u, "old_bottle", 0.3f, 1, false, Misc);
            Potion = Scheme(65540u, "potion", 0.5f, 25, false, Misc);
            SerializedFields.Set(Potion, "_usable", true);
            // Using a potion leaves an old bottle behind, which does not stack.
            Potion.UsableData.UsedOutItem = Bottle;

            OverloadEffectDefinitionSO l_overload = ScriptableObject.CreateInstance<OverloadEffectDefinitionSO>();
            // Gives the overload definition its element ID for the effects database, which is
            // built from it below.
            SerializedFields.Set(l_overload, "_elementID", 131073u);
            Config = ScriptableObject.CreateInstance<InventorySceneConfigSO>();
            SerializedFields.Set(Config, "_currencyItemDefinition", Coin);
            // While OverloadEffectCondition holds, the effect applies a -2 modifier to speed (base
            // 5 in Statistics) and carries the "overloaded" block notification.
            // ExStatModifiersReference gets an empty array instead of null.
            SerializedFields.Set(Config, "_overloadEffect", new EffectWithParameters
            {
                Definition = l_overload,
                Conditions = new ICondition[] { new OverloadEffectCondition() },
                Parameters = new OverloadEffect.Parameters
                {
                    Modifiers = new InspectorStatsModifiers
                    {
                        StatModifiersReference = new[] { new StatModifiersReference { StatID = new UintID(SPEED_STAT_ID), Modifiers = new[] { new StatisticModifier { Value = -2f } } } },
                        ExStatModifiersReference = new ExStatModifiersReference[0]
                    },
                    BlockNotification = new LocalizedString("Inventory", "overloaded")
                }
            });

            // The project container gets four databases: all six item schemes, an empty item type
            // database, the single loot interaction, and the effects database holding the overload
            // definition.
            Project = new ProjectContainer(Database<ItemsDatabaseSO, ItemSchemeSO>(Coin, Apple, RottenApple, Sword, Potion, Bottle),
                ScriptableObject.CreateInstance<ItemTypeDatabaseSO>(), InteractionsDatabase(), EffectsDatabase(l_overload));
            TimeConfigSO l_timeConfig = ScriptableObject.CreateInstance<TimeConfigSO>();
            SerializedFields.Set(l_timeConfig, "_configurations", new[] { new TimeConfiguration { Mode = TimeMode.Normal, Scale = 1f }, new TimeConfiguration { Mode = TimeMode.Fast, Scale = 4f } });
            Time = new TimeProjectManager(Project, l_timeConfig);
            // The references are discarded here because only the constructor's work on Project is
            // needed.
            _ = new CoroutinesProjectManager(Project);
            _ = new LocalizationProjectManager(Project);
            Save = new SaveProjectManager(Project);

            // The pouch template is kept inactive, as a prefab asset would be, so the template
            // object itself does not run in the scene. Only the pouches installer receives it.
            PouchPrefab = new GameObject("Pouch");
            PouchPrefab.SetActive(false);
            PouchPrefab.AddComponent<ObjectContainer>();
            PouchPrefab.AddComponent<InventoryObjectInstaller>();

            InventorySceneInstaller l_inventoryInstaller = ScriptableObject.CreateInstance<InventorySceneInstaller>();
            SerializedFields.Set(l_inventoryInstaller, "_config", Config);
            PouchesSceneInstaller l_pouchesInstaller = ScriptableObject.CreateInstance<PouchesSceneInstaller>();
            SerializedFields.Set(l_pouchesInstaller, "_pouchPrefab", PouchPrefab);

            // The inventory installer reads Config and the pouches installer reads the pouch
            // template; both are passed to the scene container.
            Scene = new SceneContainer(Project, l_inventoryInstaller, l_pouchesInstaller);
            // Scene managers are discarded like the project managers and are later found through
            // Scene.GetElement, as Program does for the input manager and Panel does for the UI
            // manager.
            _ = new EffectsSceneManager(Scene);
            _ = new InputSceneManager(Scene);
            _ = new SceneAudioManager(Scene);
            _ = new GuidSceneManager(Scene);
            _ = new NotificationSceneManager(Scene);
            _ = new InteractionSceneManager(Scene);
            // Panels reads the Food and Weapons fields for its tabs, so this line must stay after
            // the categories are created.
            _ = new UiSceneManager(Scene, Panels());

            // The MainCamera tag lets Unity's Camera.main lookup find this camera.
            Camera = new GameObject("Main Camera") { tag = "MainCamera" };
            Camera.AddComponent<Camera>();
            Camera.transform.position = new Vector3(0f, 1.7f, 0f);

            Player = new GameObject("Player") { tag = "Player" };
            Player.AddComponent<ObjectContainer>();
            // The player can carry up to 50. Its starting apples and potion weigh 2 × 0.2 + 0.5 =
            // 0.9.
            Statistics(Player, 50f);
            InventoryPlayerInstaller l_playerInventory = Player.AddComponent<InventoryPlayerInstaller>();
            // Enables the overload and usable-item behaviour on the player's inventory installer.
            l_playerInventory.Overload = true;
            l_playerInventory.Usables = true;
            SerializedFields.Set(SerializedFields.Get<InventoryPlayerData>(l_playerInventory, "_playerData"), "_pickedUpNotification", new LocalizedString("Inventory", "picked_up"));
            // The starting stacks are two apples and one potion.
            SerializedFields.Get<InventoryObjectData>(l_playerInventory, "_data").StartingItems.ItemsArray = new[] { Reference(Apple, 2), Reference(Potion, 1) };
            Player.AddComponent<InteractionObjectInstaller>();
            Player.AddComponent<MovementPlayerInstaller>();

            ChestConfig = ScriptableObject.CreateInstance<LootableObjectConfigSO>();
            SerializedFields.Set(ChestConfig, "_lootableName", new LocalizedString("Inventory", "chest"));
            SerializedFields.Set(ChestConfig, "_useOpenAnim", true);
            // The open and close sounds are referenced only by their event names.
            SerializedFields.Set(ChestConfig, "_openSfx", new AK.Wwise.Event { Name = "Play_Chest_Open" });
            SerializedFields.Set(ChestConfig, "_closeSfx", new AK.Wwise.Event { Name = "Play_Chest_Close" });
            Chest = new GameObject("Chest");
            Chest.AddComponent<ObjectContainer>();
            // The chest's carrying limit is 100, twice the player's.
            Statistics(Chest, 100f);
            Chest.AddComponent<InventoryObjectInstaller>();
            LootableObjectInstaller l_lootable = Chest.AddComponent<LootableObjectInstaller>();
            SerializedFields.Set(l_lootable, "_config", ChestConfig);
            // Each tuple is (probability, minimum amount, maximum amount). Coins have probability
            // 1 with an amount range of 5 to 12. Apples have two entries, (0.8, 1 to 3) and (0.5,
            // 1 to 2). The sword has probability 1 for exactly one. The potion has probability 0.3
            // for one.
            SerializedFields.Set(l_lootable, "_loot", new[] { Loot(Coin, (1f, 5, 12)), Loot(Apple, (0.8f, 1, 3), (0.5f, 1, 2)), Loot(Sword, (1f, 1, 1)), Loot(Potion, (0.3f, 1, 1)) });
            Chest.AddComponent<LootableObjectPresInstaller>();
        }

        /// <summary>
        /// Starts the scene as the engine does when it is loaded.
        /// </summary>
        public void Start() => Scene.Start();

        /// <summary>
        /// Runs frames of the given length, as the engine's player loop does.
        /// </summary>
        public void RunFrames(int p_count, float p_deltaTime = 0.02f)
        {
            // Each iteration advances one frame of p_deltaTime. For example, 50 frames at the
            // default 0.02 advance 1 unit of time.
            for (int i = 0; i < p_count; i++)
            {
                EngineLoop.RunFrame(p_deltaTime);
            }
        }

        /// <summary>
        /// Unloads the scene: every object is destroyed.
        /// </summary>
        public void Unload()
        {
            // Iterates over a snapshot, so the loop does not depend on how GameObject.All behaves
            // while objects are being destroyed.
            foreach (GameObject l_object in GameObject.All.ToArray())
            {
                Object.Destroy(l_object);
            }
        }

        /// <summary>
        /// Requires the object to have an ObjectContainer; without one, GetComponent returns null
        /// and this call throws. Player and Chest both have one.
        /// </summary>
        public T Get<T>(GameObject p_object) where T : class => p_object.GetComponent<ObjectContainer>().GetElement<T>();

        /// <summary>
        /// A null name is passed to the UI manager unchanged.
        /// </summary>
        public T Panel<T>(string p_name = null) where T : PanelController => Scene.GetElement<IUiSceneManager>().GetPanel<T>(p_name);

        /// <summary>
        /// The amount is a private serialized field, so it is set by name after the scheme is
        /// assigned.
        /// </summary>
        public static ItemReference Reference(ItemSchemeSO p_scheme, int p_amount)
        {
            ItemReference l_reference = new ItemReference { ItemScheme = p_scheme };
            SerializedFields.Set(l_reference, "_amount", p_amount);
            return l_reference;
        }

        /// <summary>
        /// The localized name uses the "Categories" table, which is also the table the inventory
        /// tabs use for their labels.
        /// </summary>
        private static ItemCategorySO Category(string p_key)
        {
            ItemCategorySO l_category = ScriptableObject.CreateInstance<ItemCategorySO>();
            l_category.Name = new LocalizedString("Categories", p_key);
            return l_category;
        }

        /// <summary>
        /// Builds one item scheme. The asset name and the localized name key in the "Items" table
        /// both come from p_key, the element ID is written into the private field, and the icon is
        /// a sprite named after the key.
        /// </summary>
        private static ItemSchemeSO Scheme(uint p_id, string p_key, float p_weight, int p_value, bool p_stackable, ItemCategorySO p_category)
        {
            ItemSchemeSO l_scheme = ScriptableObject.CreateInstance<ItemSchemeSO>();
            l_scheme.name = p_key;
            SerializedFields.Set(l_scheme, "_elementID", p_id);
            SerializedFields.Set(l_scheme.Data, "_name", new LocalizedString("Items", p_key));
            l_scheme.Data.Weight = p_weight;
            l_scheme.Data.Value = p_value;
            l_scheme.Data.CanBeStacked = p_stackable;
            l_scheme.Data.Category = p_category;
            l_scheme.Data.Icon = new Sprite { name = p_key };
            return l_scheme;
        }

        /// <summary>
        /// Creates a database asset of the given type and fills its private element list with
        /// p_elements, in order.
        /// </summary>
        private static TDatabase Database<TDatabase, TElement>(params TElement[] p_elements) where TDatabase : ScriptableObject
        {
            TDatabase l_database = ScriptableObject.CreateInstance<TDatabase>();
            SerializedFields.Set(l_database, "_elements", p_elements);
            return l_database;
        }

        /// <summary>
        /// Builds the single loot interaction, triggered by the "Interact" input action, which
        /// InteractionSceneManager shows as "[E]". It has one prompt text.
        /// </summary>
        private static InteractionsDatabaseSO InteractionsDatabase()
        {
            InteractionDefinitionSO l_loot = ScriptableObject.CreateInstance<InteractionDefinitionSO>();
            SerializedFields.Set(l_loot, "_elementID", 458753u);
            SerializedFields.Set(l_loot, "_input", "Interact");
            SerializedFields.Set(l_loot, "_interactionTexts", new[] { new LocalizedString("Interaction", "loot") });
            return Database<InteractionsDatabaseSO, InteractionDefinitionSO>(l_loot);
        }

        /// <summary>
        /// Besides holding the overload definition, the database registers a save register for
        /// OverloadEffectCondition, keyed by that condition type.
        /// </summary>
        private static EffectsDatabaseSO EffectsDatabase(EffectDefinitionSO p_overload)
        {
            EffectsDatabaseSO l_database = Database<EffectsDatabaseSO, EffectDefinitionSO>(p_overload);
            RegisterDefinitionSO l_conditionRegister = ScriptableObject.CreateInstance<RegisterDefinitionSO>();
            SerializedFields.Set(l_conditionRegister, "_guid", "6c1b2f0e-3d5a-4e43-9a51-0c8f6f1d2b7a");
            l_database.SaveRegisters.ConditionRegisters.Add(typeof(OverloadEffectCondition), l_conditionRegister);
            return l_database;
        }

        /// <summary>
        /// Installs the max-weight and speed statistics (speed starts at 5), and health as an
        /// exhaustible statistic at 40 of 100.
        /// </summary>
        private static void Statistics(GameObject p_object, float p_maxWeight)
        {
            StatisticsObjectInstaller l_statistics = p_object.AddComponent<StatisticsObjectInstaller>();
            SerializedFields.Set(l_statistics, "_statistics", new[]
            {
                new StatisticData { ID = InventorySceneConfigSO.MAX_WEIGHT_STAT_ID, BaseValue = p_maxWeight },
                new StatisticData { ID = SPEED_STAT_ID, BaseValue = 5f }
            });
            SerializedFields.Set(l_statistics, "_exhaustibleStatistics", new[] { new ExhaustibleStatisticData { ID = HEALTH_STAT_ID, MaxValue = 100f, Value = 40f } });
        }

        /// <summary>
        /// Every loot entry references the scheme with an amount of 1; the number of items actually
        /// given comes from the probability entries.
        /// </summary>
        public static LootData Loot(ItemSchemeSO p_scheme, params (float, int, int)[] p_chances)
        {
            LootData l_loot = new LootData();
            SerializedFields.Set(l_loot, "_item", new InspectorItem { ItemReference = Reference(p_scheme, 1) });
            // For example, (0.8f, 1, 3) becomes a LootProbability with Probability 0.8 and
            // AmountRange (1, 3).
            SerializedFields.Set(l_loot, "_probabilities", p_chances.Select(x => new LootProbability { Probability = x.Item1, AmountRange = new Vector2Int(x.Item2, x.Item3) }).ToArray());
            return l_loot;
        }

        /// <summary>
        /// Returns six top-level panels. The two looting inventories are not in the returned array;
        /// they are reachable only as the looting panel's sub-panels.
        /// </summary>
        private PanelControllerSchemeSO[] Panels()
        {
            InventoryUIControllerSchemeSO l_inventory = InventoryScheme(PLAYER_INVENTORY_PANEL);
            InventoryUIControllerSchemeSO l_lootingPlayer = InventoryScheme("LootingPlayerInventory");
            InventoryUIControllerSchemeSO l_lootingChest = InventoryScheme("LootingChestInventory");

            // Named CommonNames.PLAYER_SCREEN_UI; Program looks the looting panel up by that same
            // name.
            LootingUIControllerSchemeSO l_looting = PanelScheme<LootingUIControllerSchemeSO>(CommonNames.PLAYER_SCREEN_UI);
            SerializedFields.Set(l_looting, "_playerLootingInventoryScheme", l_lootingPlayer);
            SerializedFields.Set(l_looting, "_lootableInventoryScheme", l_lootingChest);
            SerializedFields.Set(l_looting, "_subPanels", new PanelControllerSchemeSO[] { l_lootingPlayer, l_lootingChest });

            UsableItemsUIControllerSchemeSO l_usables = PanelScheme<UsableItemsUIControllerSchemeSO>("UsableItems");
            // The usable-items panel points at the player inventory scheme, not at either looting
            // inventory.
            SerializedFields.Set(l_usables, "_inventoryUiScheme", l_inventory);

            InteractionPromptUIControllerSchemeSO l_prompt = PanelScheme<InteractionPromptUIControllerSchemeSO>("InteractionPrompt");
            // The prompt has one subcontroller, for lootable objects.
            SerializedFields.Set(l_prompt, "_subcontrollers", new IInteractionSubcontroller[] { new LootableUISubcontroller() });

            return new PanelControllerSchemeSO[]
            {
                PanelScheme<HUDPanelControllerSchemeSO>("HUD"), l_inventory, l_looting, l_usables,
                PanelScheme<AmountWindowUIControllerSchemeSO>("AmountWindow"), l_prompt
            };
        }

        private static T PanelScheme<T>(string p_name) where T : PanelControllerSchemeSO
        {
            T l_scheme = ScriptableObject.CreateInstance<T>();
            SerializedFields.Set(l_scheme, "_panelName", p_name);
            return l_scheme;
        }

        /// <summary>
        /// Each call creates its own inactive slot template and its own three tabs. The "all" tab
        /// is given no categories at all, as an empty params array.
        /// </summary>
        private InventoryUIControllerSchemeSO InventoryScheme(string p_name)
        {
            InventoryUIControllerSchemeSO l_scheme = PanelScheme<InventoryUIControllerSchemeSO>(p_name);
            GameObject l_slot = new GameObject("Inventory Slot");
            l_slot.SetActive(false);
            l_slot.AddComponent<Button>();
            l_slot.AddComponent<InventorySlot>();
            ItemListUIData l_data = SerializedFields.Get<ItemListUIData>(l_scheme, "_data");
            l_data.SlotPrefab = l_slot;
            l_data.Tabs = new[] { Tab("all"), Tab("food", Food), Tab("weapons", Weapons) };
            return l_scheme;
        }

        /// <summary>
        /// The tab's label is looked up in the "Categories" table under p_key, and p_categories is
        /// written into the private categories field.
        /// </summary>
        private static ItemTab Tab(string p_key, params ItemCategorySO[] p_categories)
        {
            ItemTab l_tab = new GameObject("Tab " + p_key).AddComponent<ItemTab>();
            l_tab.LocalizeStringEvent.StringReference = new LocalizedString("Categories", p_key);
            SerializedFields.Set(l_tab, "_categories", p_categories);
            return l_tab;
        }
    }
}
