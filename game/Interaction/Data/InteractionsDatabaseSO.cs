using ElleLia.Core.Architecture;
using UnityEngine;

namespace ElleLia.VF.Interaction.Data
{
    /// <summary>
    /// Database of every interaction definition.
    /// </summary>
    [CreateAssetMenu(menuName = "Interaction/Interactions Database")]
    public class InteractionsDatabaseSO : DatabaseSO<InteractionDefinitionSO>
    {
    }
}
