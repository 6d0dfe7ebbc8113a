// Stands in for the DryIocContainerExtension of the Prism.DryIoc package.
using System;
using DryIoc;

namespace Prism.Ioc
{
    /// <summary>
    /// Lets Prism register with and resolve from a DryIoc container.
    /// </summary>
    public class DryIocContainerExtension : IContainerExtension, IDisposable
    {
        private readonly Container _container;

        public DryIocContainerExtension(Container container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <summary>
        /// Rules Prism uses by default: unregistered concrete classes are built as well.
        /// </summary>
        public static Rules DefaultRules => Rules.Default.WithConcreteTypeDynamicRegistrations();

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _container.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _container.Register(from, to, Reuse.Singleton);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            _container.Register(from, to, Reuse.Transient);
            return this;
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }
}
