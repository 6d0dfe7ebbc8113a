// Stands in for Prism.Ioc.IContainerRegistry of the Prism.Core package.
using System;

namespace Prism.Ioc
{
    /// <summary>
    /// Registers what the container builds for a type.
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>Always returns this instance for the type.</summary>
        IContainerRegistry RegisterInstance(Type type, object instance);

        /// <summary>Builds one instance of <paramref name="to"/> on first request and returns it afterwards.</summary>
        IContainerRegistry RegisterSingleton(Type from, Type to);

        /// <summary>Builds a new instance of <paramref name="to"/> on each request.</summary>
        IContainerRegistry Register(Type from, Type to);
    }
}
