// Stands in for Prism.Ioc.IContainerExtension of the Prism.Core package.
namespace Prism.Ioc
{
    /// <summary>
    /// A container seen both as registry and as provider.
    /// </summary>
    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }
}
