// Stands in for DryIoc.Container of the DryIoc package.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// Builds objects through their constructors. Of the public constructors it takes the one with
    /// the most parameters that can all be resolved (a parameter with a default value may stay
    /// unresolved). Singletons it builds are disposed with the container; registered instances are
    /// returned as they are and left to their owner. A service keeps every registration made for
    /// it: a request for the service gets the last one (the factory selector Prism's rules set), a
    /// request for <see cref="IEnumerable{T}"/> of it gets all of them in registration order.
    /// </summary>
    public class Container : IDisposable
    {
        private readonly Rules _rules;
        private readonly Dictionary<Type, List<Registration>> _registrations = new Dictionary<Type, List<Registration>>();
        private readonly List<IDisposable> _createdSingletons = new List<IDisposable>();
        private readonly HashSet<Type> _typesInConstruction = new HashSet<Type>();
        private readonly object _sync = new object();
        private bool _disposed;

        public Container(Rules rules)
        {
            _rules = rules ?? Rules.Default;
        }

        public void Register(Type serviceType, Type implementationType, Reuse reuse)
        {
            if (!serviceType.IsAssignableFrom(implementationType) || implementationType.IsAbstract)
            {
                throw new ArgumentException($"{implementationType} is no concrete implementation of {serviceType}.");
            }

            lock (_sync)
            {
                if (!_registrations.TryGetValue(serviceType, out var registrations))
                {
                    _registrations[serviceType] = registrations = new List<Registration>();
                }

                registrations.Add(new Registration(implementationType, reuse == Reuse.Singleton));
            }
        }

        /// <summary>
        /// Replaces the service's registrations with the instance, as Prism's extension asks of
        /// DryIoc (IfAlreadyRegistered.Replace).
        /// </summary>
        public void RegisterInstance(Type serviceType, object instance)
        {
            lock (_sync)
            {
                _registrations[serviceType] = new List<Registration> { new Registration(instance) };
            }
        }

        public object Resolve(Type serviceType)
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(Container));
                }

                if (_registrations.TryGetValue(serviceType, out var registrations))
                {
                    return Resolve(registrations[registrations.Count - 1]);
                }

                if (IsCollection(serviceType, out var itemType))
                {
                    var items = _registrations.TryGetValue(itemType, out var itemRegistrations)
                        ? itemRegistrations.Select(Resolve).ToArray()
                        : Array.Empty<object>();
                    var collection = Array.CreateInstance(itemType, items.Length);
                    Array.Copy(items, collection, items.Length);
                    return collection;
                }

                if (IsDynamicallyResolvable(serviceType))
                {
                    return Build(serviceType);
                }

                throw new InvalidOperationException($"Unable to resolve {serviceType}: it is not registered.");
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                for (var i = _createdSingletons.Count - 1; i >= 0; i--)
                {
                    _createdSingletons[i].Dispose();
                }
            }
        }

        private object Resolve(Registration registration)
        {
            // A transient is built anew on each request and never recorded, so Dispose leaves it
            // alone; DryIoc disposes transients with the container only when its rules or the
            // registration ask it to track them.
            if (!registration.IsSingleton)
            {
                return Build(registration.ImplementationType);
            }

            if (!registration.HasInstance)
            {
                registration.SetInstance(Build(registration.ImplementationType));
                if (registration.Instance is IDisposable disposable)
                {
                    _createdSingletons.Add(disposable);
                }
            }

            return registration.Instance;
        }

        /// <summary>
        /// An <see cref="IEnumerable{T}"/> request, answered with an array of every registration of T.
        /// </summary>
        private static bool IsCollection(Type type, out Type itemType)
        {
            var isCollection = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>);
            itemType = isCollection ? type.GetGenericArguments()[0] : null;
            return isCollection;
        }

        private object Build(Type implementationType)
        {
            if (!_typesInConstruction.Add(implementationType))
            {
                throw new InvalidOperationException($"Recursive dependency detected while building {implementationType}.");
            }

            try
            {
                var constructor = SelectConstructor(implementationType, new HashSet<Type>())
                    ?? throw new InvalidOperationException($"Unable to resolve {implementationType}: no public constructor has resolvable arguments.");
                var arguments = constructor.GetParameters()
                    .Select(p => CanResolve(p.ParameterType, new HashSet<Type>()) ? Resolve(p.ParameterType) : p.DefaultValue)
                    .ToArray();
                return constructor.Invoke(arguments);
            }
            finally
            {
                _typesInConstruction.Remove(implementationType);
            }
        }

        private ConstructorInfo SelectConstructor(Type implementationType, HashSet<Type> visiting)
        {
            // Every type gets this pick here, even one with several public constructors; DryIoc's
            // default rules throw when a type has more than one public constructor, and they pick
            // this way only under the resolvable-arguments constructor rule that Prism adds.
            return implementationType.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(p.ParameterType, visiting)));
        }

        private bool CanResolve(Type type, HashSet<Type> visiting)
        {
            if (_registrations.ContainsKey(type) || IsCollection(type, out _))
            {
                return true;
            }

            if (!IsDynamicallyResolvable(type))
            {
                return false;
            }

            // A type already on the path counts as resolvable here; Build reports the cycle.
            if (!visiting.Add(type))
            {
                return true;
            }

            var resolvable = SelectConstructor(type, visiting) != null;
            visiting.Remove(type);
            return resolvable;
        }

        private bool IsDynamicallyResolvable(Type type)
        {
            return _rules.ConcreteTypeDynamicRegistrations && type.IsClass && !type.IsAbstract
                && !type.ContainsGenericParameters && type != typeof(string);
        }

        private sealed class Registration
        {
            public Registration(Type implementationType, bool isSingleton)
            {
                ImplementationType = implementationType;
                IsSingleton = isSingleton;
            }

            public Registration(object instance)
            {
                ImplementationType = instance?.GetType();
                IsSingleton = true;
                SetInstance(instance);
            }

            public Type ImplementationType { get; }

            public bool IsSingleton { get; }

            public bool HasInstance { get; private set; }

            public object Instance { get; private set; }

            public void SetInstance(object instance)
            {
                Instance = instance;
                HasInstance = true;
            }
        }
    }
}
