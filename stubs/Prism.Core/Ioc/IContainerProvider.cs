// Stands in for Prism.Ioc.IContainerProvider of the Prism.Core package.
using System;

namespace Prism.Ioc
{
    /// <summary>
    /// Builds or returns the object registered for a type.
    /// </summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);
    }
}
