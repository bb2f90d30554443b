// Stand-in for the studio framework's manager interface.
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Manager living in a container of type <typeparamref name="T"/>.
    /// </summary>
    public interface ILogicManager<T> : IInitializeElement where T : IContainer
    {
        T Container { get; }
    }
}
