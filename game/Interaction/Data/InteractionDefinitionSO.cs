using ElleLia.Core.Architecture;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Interaction.Data
{
    /// <summary>
    /// One kind of interaction: the input action that triggers it and its prompt texts.
    /// </summary>
    [CreateAssetMenu(menuName = "Interaction/Interaction Definition")]
    public class InteractionDefinitionSO : DatabaseElementSO
    {
        [SerializeField] private string _input = "";
        [SerializeField] private LocalizedString[] _interactionTexts = null;

        /// <summary>
        /// Name of the input action that triggers the interaction.
        /// </summary>
        public string Input => _input;

        public string GetInteractionText(int p_index)
        {
            return _interactionTexts[p_index].GetLocalizedString();
        }
    }
}
