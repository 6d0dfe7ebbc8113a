// Stands in for the generic Resolve extension of Prism.Core's Prism.Ioc.
namespace Prism.Ioc
{
    public static class ContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider)
        {
            return (T)provider.Resolve(typeof(T));
        }
    }
}
