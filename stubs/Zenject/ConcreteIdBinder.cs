// Stand-in for Zenject's binder chain: Bind<T>().To<C>().AsSingle().WithArguments(...).NonLazy() and FromInstance.
namespace Zenject
{
    /// <summary>
    /// Fluent setup of one binding; every binding is a single shared instance.
    /// </summary>
    public class ConcreteIdBinder<TContract>
    {
        private readonly Binding _binding;

        internal ConcreteIdBinder(Binding p_binding) => _binding = p_binding;

        public ConcreteIdBinder<TContract> To<TConcrete>() where TConcrete : TContract
        {
            _binding.Concrete = typeof(TConcrete);
            return this;
        }

        public ConcreteIdBinder<TContract> AsSingle() => this;

        /// <summary>
        /// Values handed to constructor parameters of matching type.
        /// </summary>
        public ConcreteIdBinder<TContract> WithArguments(params object[] p_arguments)
        {
            _binding.Arguments = p_arguments;
            return this;
        }

        /// <summary>
        /// Builds the instance in DiContainer.BuildNonLazy instead of on first Resolve.
        /// </summary>
        public ConcreteIdBinder<TContract> NonLazy()
        {
            _binding.NonLazy = true;
            return this;
        }

        public ConcreteIdBinder<TContract> FromInstance(TContract p_instance)
        {
            _binding.Instance = p_instance;
            return this;
        }
    }
}
