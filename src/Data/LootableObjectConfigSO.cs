/*
 * Per-lootable asset that sets the display name, behaviour when emptied, optional open/close
 * animation timing and the Wwise sound events played on open and close.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Localization;
using Event = AK.Wwise.Event;

namespace ElleLia.VF.Items.Inventory.Data
{
    [CreateAssetMenu(menuName = "Configs/Items/Inventory/Lootable Config")]
    public class LootableObjectConfigSO : ScriptableObject
    {
        [SerializeField] private LocalizedString _lootableName;
        /// <summary>
        /// This defaults to true, so an empty container can still be opened unless the asset turns
        /// it off.
        /// </summary>
        [SerializeField] private bool _canBeLootedIfEmpty = true;
        [SerializeField] private bool _destroyWhenEmpty;
        [SerializeField] private bool _useOpenAnim;
        /// <summary>
        /// The inspector clamps the angle to -180..180, and it is stored as a short.
        /// </summary>
        [SerializeField, Range(-180, 180)] private short _openAngle = 60;
        /// <summary>
        /// The open and close durations are each clamped to 0..5 in the inspector. Both default to
        /// half a unit.
        /// </summary>
        [SerializeField, Range(0, 5)] private float _openTime = 0.5f;
        [SerializeField, Range(0, 5)] private float _closeTime = 0.5f;

        /// <summary>
        /// These are Wwise event references for the open and close sounds.
        /// </summary>
        [SerializeField] private Event _openSfx;
        [SerializeField] private Event _closeSfx;
        

        public LocalizedString LootableName => _lootableName;
        public bool CanBeLootedIfEmpty => _canBeLootedIfEmpty;
        public bool DestroyWhenEmpty => _destroyWhenEmpty;
        public bool UseOpenAnim => _useOpenAnim;
        public short OpenAngle => _openAngle;
        public float OpenTime => _openTime;
        public float CloseTime => _closeTime;
        public Event OpenSfx => _openSfx;
        public Event CloseSfx => _closeSfx;
    }
}
