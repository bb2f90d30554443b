// Stand-in for Zenject's DiContainer: bindings of contracts to singletons built by constructor injection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zenject
{
    /// <summary>
    /// Holds bindings and builds their single instances.
    /// </summary>
    public class DiContainer
    {
        private readonly List<Binding> _bindings = new List<Binding>();

        public ConcreteIdBinder<TContract> Bind<TContract>()
        {
            var l_binding = new Binding { Contract = typeof(TContract), Concrete = typeof(TContract) };
            _bindings.Add(l_binding);
            return new ConcreteIdBinder<TContract>(l_binding);
        }

        /// <summary>
        /// The instance bound to the contract, built on first use.
        /// </summary>
        public object Resolve(Type p_contract)
        {
            foreach (Binding l_binding in _bindings)
            {
                if (l_binding.Contract == p_contract)
                {
                    return l_binding.Instance ??= Create(l_binding);
                }
            }
            throw new InvalidOperationException($"Zenject: nothing is bound to {p_contract.Name}");
        }

        /// <summary>
        /// Builds every binding marked NonLazy, in bind order.
        /// </summary>
        public void BuildNonLazy()
        {
            foreach (Binding l_binding in _bindings.ToArray())
            {
                if (l_binding.NonLazy)
                {
                    Resolve(l_binding.Contract);
                }
            }
        }

        /// <summary>
        /// Calls the constructor with the most parameters; each comes from the arguments by type, else from the container.
        /// </summary>
        private object Create(Binding p_binding)
        {
            ConstructorInfo l_constructor = null;
            foreach (ConstructorInfo l_candidate in p_binding.Concrete.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (l_constructor == null || l_candidate.GetParameters().Length > l_constructor.GetParameters().Length)
                {
                    l_constructor = l_candidate;
                }
            }

            ParameterInfo[] l_parameters = l_constructor.GetParameters();
            var l_values = new object[l_parameters.Length];
            var l_used = new bool[p_binding.Arguments.Length];
            for (int l_i = 0; l_i < l_parameters.Length; l_i++)
            {
                int l_arg = -1;
                for (int l_j = 0; l_j < l_used.Length && l_arg < 0; l_j++)
                {
                    if (!l_used[l_j] && l_parameters[l_i].ParameterType.IsInstanceOfType(p_binding.Arguments[l_j]))
                    {
                        l_arg = l_j;
                    }
                }
                if (l_arg >= 0)
                {
                    l_used[l_arg] = true;
                    l_values[l_i] = p_binding.Arguments[l_arg];
                }
                else
                {
                    l_values[l_i] = Resolve(l_parameters[l_i].ParameterType);
                }
            }
            return l_constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, l_values, null);
        }
    }

    /// <summary>
    /// One binding: contract, concrete type, arguments and the built instance.
    /// </summary>
    internal class Binding
    {
        public Type Contract;
        public Type Concrete;
        public object Instance;
        public object[] Arguments = new object[0];
        public bool NonLazy;
    }
}
