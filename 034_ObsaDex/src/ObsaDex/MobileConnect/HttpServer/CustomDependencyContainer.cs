using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// This is a custom implementation of a dependency container. It enables registering dependencies
	/// that can be resolved based on type at runtime. This pattern is similar in concept to Autofac,
	/// Ninject, and many other dependency injection frameworks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class CustomDependencyContainer : ICustomDependencyResolver
	{
		/// <summary>
		/// Keyed by the exact registered type; lookups never consider base types or implemented
		/// interfaces.
		/// </summary>
		private readonly Dictionary<Type, object> _container = new Dictionary<Type, object>();

		/// <summary>
		/// Register a instance of type T as a dependency.
		/// </summary>
		/// <typeparam name="T">The type for which to register an instance.</typeparam>
		/// <param name="instance">The instance to register. Must be an instance of T.</param>
		public void RegisterInstance<T>(T instance)
		{
			// Keys on the static type argument, not the instance's runtime type, so register under
			// the interface callers resolve. Registering the same T again replaces the earlier
			// instance.
			_container[typeof(T)] = instance;
		}

		/// <summary>
		/// Resolves a dependency for a given type.
		/// </summary>
		/// <typeparam name="T">The type for which to resolve a dependency.</typeparam>
		/// <exception cref="InvalidOperationException">Thrown if the type cannot be resolved.</exception>
		/// <returns>An instance of type T</returns>
		public T Resolve<T>()
		{
			if (_container.TryGetValue(typeof(T), out object result))
			{
				// Cannot mismatch, since values are stored only under typeof(T). A null registered
				// for a reference type comes back as null.
				return (T)result;
			}

			throw new InvalidOperationException($"Type {typeof(T).FullName} could not be resolved. Ensure all dependencies are registered!");
		}
	}
}
