/*
 * Applies and reverts an overload effect on an object container. When the effect is added to a
 * Player-tagged object, it remembers that effect's data, gates the movement manager's jump and
 * move-speed delegates, and posts a block notification. On any object that has a statistics
 * manager, it also adds the configured stat modifiers and exhaustible-stat values. OnRemove clears
 * the remembered data, unhooks the same delegates and removes the same stat modifiers.
 * PostNotification reads the shared player data field, so it only prints while a player effect is
 * active.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Effects.Data;
using ElleLia.Core.Effects.Logic;
using ElleLia.Core.Statistics.Data;
using ElleLia.Core.Statistics.Logic;
using static ElleLia.VF.Items.Inventory.Data.OverloadEffect;
using ElleLia.VF.Movement.Data;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Notification.Logic;

namespace ElleLia.VF.Items.Inventory
{
    public class OverloadEffectsController : EffectsController<Data.OverloadEffect.Data, Data.OverloadEffectDefinitionSO>
    {
        /// <summary>
        /// Scene notification manager, resolved in both constructors; it is the only output channel
        /// for PostNotification.
        /// </summary>
        protected INotificationSceneManager _notifications;
        /// <summary>
        /// Effect data for the player currently overloaded; set in OnAdd, nulled in OnRemove, and
        /// while null PostNotification prints nothing.
        /// </summary>
        protected Data.OverloadEffect.Data _playerEffectData;

        /// <summary>
        /// Passes the definition to the base controller; the second constructor uses the base
        /// default constructor instead.
        /// </summary>
        public OverloadEffectsController(ISceneContainer p_scene, Data.OverloadEffectDefinitionSO p_definition) : base(p_definition)
        {
            _notifications = p_scene.GetElement<INotificationSceneManager>(true);
        }

        public OverloadEffectsController(ISceneContainer p_scene)
        {
            _notifications = p_scene.GetElement<INotificationSceneManager>(true);
        }


        /// <summary>
        /// The parameters are cast with as, so parameters of any other type reach the data as null
        /// here rather than throwing.
        /// </summary>
        public override IEffectData CreateEffectData(IObjectContainer p_container, ICondition[] p_conditions, IEffectParameters p_effectParameters)
        {
            return new Data.OverloadEffect.Data(p_container, p_conditions, p_effectParameters as Parameters);
        }

        protected override void OnAdd(Data.OverloadEffect.Data p_data)
        {
            // Only Player-tagged objects get movement gating and notifications; the stat part
            // below runs for every container.
            if(p_data.Container.GameObject.CompareTag("Player"))
            {
                // Stored before PostNotification is called, because that method reads this field
                // rather than the argument.
                _playerEffectData = p_data;

                IMovementPlayerManager movePlayerMan = p_data.Container.GetElement<IMovementPlayerManager>(true);

                if(movePlayerMan != null)
                {
                    // The same method groups must be unsubscribed in OnRemove, or the gates would
                    // keep firing after the effect ends.
                    movePlayerMan.CanJumpDel += PlayerBlocker;
                    movePlayerMan.CanChangeMoveSpeedDel += PlayerSprintBlocker;
                }
                
                PostNotification();
            }
            
            // Without a statistics manager the effect stops here, so non-player objects with no
            // stats are left untouched.
            IStatisticsObjectManager statMan = p_data.Container.GetElement<IStatisticsObjectManager>(false);

            if (statMan == null)
                return;

            // Stats
            for (int i = 0; i < p_data.Params.Modifiers.StatModifiersReference.Length; i++)
            {
                StatModifiersReference smr = p_data.Params.Modifiers.StatModifiersReference[i];
                UintID statID = smr.StatID;

                // Stats the object lacks are skipped; the remaining references are still applied.
                var stat = statMan.GetStatistic(statID, true);

                if(stat != null)
                {
                    for (int k = 0; k < smr.Modifiers.Length; k++)
                    {
                        StatisticModifier sm = smr.Modifiers[k];
                        stat.AddModifier(sm);
                    }
                }
            }

            // ExStats
            for (int i = 0; i < p_data.Params.Modifiers.ExStatModifiersReference.Length; i++)
            {
                ExStatModifiersReference smr = p_data.Params.Modifiers.ExStatModifiersReference[i];
                UintID exStatID = smr.ExStatID;

                // Exhaustible values are added once here; OnRemove does not touch them.
                var exStat = statMan.GetExhaustibleStatistic(exStatID, false);
                
                exStat?.AddValue(smr.ValueToAdd);
            }
        }

        protected override void OnRemove(Data.OverloadEffect.Data p_data, bool p_autoRemoved)
        {
            if(p_data.Container.GameObject.CompareTag("Player"))
            {
                // Cleared first, so PostNotification, if reached through a still-hooked delegate,
                // returns early.
                _playerEffectData = null;

                IMovementPlayerManager movePlayerMan = p_data.Container.GetElement<IMovementPlayerManager>(true);

                if(movePlayerMan != null)
                {
                    movePlayerMan.CanJumpDel -= PlayerBlocker;
                    movePlayerMan.CanChangeMoveSpeedDel -= PlayerSprintBlocker;
                }
            }
            
            IStatisticsObjectManager statMan = p_data.Container.GetElement<IStatisticsObjectManager>(false);

            if (statMan == null)
                return;

            // Stats
            for (int i = 0; i < p_data.Params.Modifiers.StatModifiersReference.Length; i++)
            {
                StatModifiersReference smr = p_data.Params.Modifiers.StatModifiersReference[i];
                UintID statID = smr.StatID;

                var stat = statMan.GetStatistic(statID, true);

                if (stat != null)
                {
                    for (int k = 0; k < smr.Modifiers.Length; k++)
                    {
                        StatisticModifier sm = smr.Modifiers[k];
                        // Removes the same modifier objects that OnAdd added from this data's
                        // Params, so both calls must see identical parameters.
                        stat.RemoveModifier(sm);
                    }
                }
            }
        }

        /// <summary>
        /// Gate for the jump delegate: it always refuses and shows the block message each time it
        /// is asked.
        /// </summary>
        private bool PlayerBlocker()
        {
            PostNotification();
            return false;
        }

        private bool PlayerSprintBlocker(MoveSpeed p_speed)
        {
            // Every speed other than Sprint passes; for example, Walk returns true with no
            // message, while Sprint posts the notification and returns false.
            if(p_speed != MoveSpeed.Sprint)
                return true;
            
            
            PostNotification();
            
            return false;
        }

        private void PostNotification()
        {
            if (_playerEffectData == null)
                return;

            // The notification is optional per definition; with none set, blocking happens
            // silently.
            if (_playerEffectData.Params.BlockNotification != null)
            {
                string message = _playerEffectData.Params.BlockNotification.GetLocalizedString();
                _notifications.Print(new NonRepeatingNotification(message, _playerEffectData.Params.BlockImage));
            }
        }
    }
}
