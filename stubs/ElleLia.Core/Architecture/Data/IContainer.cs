// Stand-in for the studio framework's container: holds the managers (elements) of a project, scene or object.
using System.Collections.Generic;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Holds elements (managers) and finds them by type.
    /// </summary>
    public interface IContainer
    {
        /// <summary>
        /// First element that is a <typeparamref name="T"/>; null (with an error when required) if none.
        /// </summary>
        T GetElement<T>(bool p_required = true) where T : class;

        IEnumerable<T> GetElements<T>() where T : class;

        void AddElement(object p_element);
    }
}
