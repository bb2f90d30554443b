using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// The presentation manager that opens and closes the looting panel for a lootable object.
    /// </summary>
    public interface ILootableObjectPresManager : IInitializeElement, IEnableElement, IDisableElement
    {
    }
}
