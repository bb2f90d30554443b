/*
 * Declares a logic manager over an object container whose only code passes the container to its
 * base constructor.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public class DurabilityObjectManager : LogicManager<IObjectContainer>
    {
        public DurabilityObjectManager(IObjectContainer p_container) : base(p_container) { }
    }
}
