using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// The object manager that applies the overload effect while the inventory is too heavy.
    /// </summary>
    public interface IOverloadObjectManager : ILogicManager<IObjectContainer>, IEnableElement, IDisableElement, IDisposeElement
    {
        /// <summary>
        /// Indication, if the inventory's total weight is above the max weight statistic.
        /// </summary>
        bool IsOverloaded { get; }
    }
}
