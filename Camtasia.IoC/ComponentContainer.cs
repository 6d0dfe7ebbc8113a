using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;
using Unity.Lifetime;

namespace Camtasia.IoC
{
    /// <summary>
    /// Registers the classes of the editor's assemblies and creates them with their constructor
    /// dependencies; Unity does the resolving. Every registration is one shared instance per container.
    /// </summary>
    public class ComponentContainer
    {
        private readonly IUnityContainer _container = new UnityContainer();

        /// <summary>
        /// Registers each marked class as its marks say, then each other public class for the
        /// interface named after it (IFoo for Foo), then for the interfaces it alone implements, when
        /// nothing is registered for that interface yet.
        /// </summary>
        public void RegisterAssemblies(params Assembly[] assemblies)
        {
            var classes = assemblies.SelectMany(LoadableTypes)
                .Where(t => t.IsClass && t.IsPublic && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .ToList();

            foreach (var type in classes)
            {
                foreach (var component in type.GetCustomAttributes<ComponentAttribute>())
                {
                    Register(component.ContractType ?? type, type);
                }

                if (type.IsDefined(typeof(ExportAttribute), false))
                {
                    Register(type, type);
                    foreach (var contract in type.GetInterfaces())
                    {
                        Register(contract, type);
                    }
                }
            }

            foreach (var type in classes)
            {
                // A class may implement interfaces of its name from several namespaces.
                foreach (var contract in type.GetInterfaces().Where(i => i.Name == "I" + type.Name && i.Namespace != null && !_container.IsRegistered(i)))
                {
                    Register(contract, type);
                }
            }

            // An interface of these assemblies that one class alone implements is served by it; a
            // generic class serves its generic interface for every type argument.
            var genericClasses = assemblies.SelectMany(LoadableTypes)
                .Where(t => t.IsClass && t.IsPublic && !t.IsAbstract && t.IsGenericTypeDefinition);
            var implementations = classes.SelectMany(t => t.GetInterfaces().Select(i => (contract: i, type: t)))
                .Concat(genericClasses.SelectMany(t => t.GetInterfaces().Where(i => i.IsGenericType).Select(i => (contract: i.GetGenericTypeDefinition(), type: t))))
                .Where(p => assemblies.Contains(p.contract.Assembly))
                .GroupBy(p => p.contract);
            foreach (var implementation in implementations)
            {
                var types = implementation.Select(p => p.type).Distinct().ToList();
                if (types.Count == 1 && !_container.IsRegistered(implementation.Key))
                {
                    Register(implementation.Key, types[0]);
                }
            }
        }

        public void Register(Type contractType, Type implementationType)
        {
            if (implementationType.IsGenericTypeDefinition)
            {
                _container.RegisterType(contractType, implementationType, new ContainerControlledLifetimeManager());
            }
            // Each contract of one class shares the class's single instance.
            else if (contractType != implementationType)
            {
                _container.RegisterType(implementationType, new ContainerControlledLifetimeManager());
                _container.RegisterFactory(contractType, c => c.Resolve(implementationType));
            }
            else
            {
                _container.RegisterType(implementationType, new ContainerControlledLifetimeManager());
            }
        }

        public void Register<TContract, TImplementation>() where TImplementation : TContract
        {
            Register(typeof(TContract), typeof(TImplementation));
        }

        /// <summary>
        /// Registers a contract whose one instance the function makes when it is first resolved.
        /// </summary>
        public void RegisterFactory<TContract>(Func<TContract> create)
        {
            _container.RegisterFactory<TContract>(c => create(), new ContainerControlledLifetimeManager());
        }

        public void RegisterInstance<TContract>(TContract instance)
        {
            _container.RegisterInstance(instance);
        }

        public void RegisterInstance(Type contractType, object instance)
        {
            _container.RegisterInstance(contractType, instance);
        }

        public bool IsRegistered(Type contractType)
        {
            return _container.IsRegistered(contractType);
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        /// <summary>
        /// Creates the type, or gives false when a part it needs is registered nowhere or names an
        /// assembly that is not present at run time (as the assemblies' classes are left out above).
        /// </summary>
        public bool TryResolve(Type type, out object instance)
        {
            try
            {
                instance = _container.Resolve(type);
                return true;
            }
            catch (Exception e) when (e is ResolutionFailedException || e is System.IO.FileNotFoundException)
            {
                instance = null;
                return false;
            }
        }

        /// <summary>
        /// Every contract registered so far.
        /// </summary>
        public IEnumerable<Type> RegisteredContracts => _container.Registrations.Select(r => r.RegisteredType).Distinct();

        /// <summary>
        /// The function that providers such as the command-line handler provider take to create the
        /// classes they find.
        /// </summary>
        public Func<Type, object> ResolveFunc => Resolve;

        /// <summary>
        /// An assembly's classes whose dependencies are not all present at run time are left out
        /// rather than stopping the rest.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
