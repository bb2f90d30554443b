// Stand-in for the studio framework's manager base class.
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Base of managers; constructing one adds it to its container.
    /// </summary>
    public abstract class LogicManager<T> where T : class, IContainer
    {
        public T Container { get; }

        protected LogicManager(T p_container)
        {
            Container = p_container;
            p_container.AddElement(this);
        }
    }
}
