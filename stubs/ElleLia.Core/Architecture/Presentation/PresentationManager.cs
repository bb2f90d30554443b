// Stand-in for the studio framework's presentation manager base class.
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Presentation
{
    /// <summary>
    /// Base of presentation managers; adds itself to its container and finds its logic manager there.
    /// </summary>
    public abstract class PresentationManager<TContainer, TLogic> where TContainer : class, IContainer where TLogic : class
    {
        public TContainer Container { get; }

        /// <summary>
        /// The container's first <typeparamref name="TLogic"/> element.
        /// </summary>
        public TLogic LogicManager { get; }

        protected PresentationManager(TContainer p_container)
        {
            Container = p_container;
            LogicManager = p_container.GetElement<TLogic>();
            p_container.AddElement(this);
        }
    }
}
