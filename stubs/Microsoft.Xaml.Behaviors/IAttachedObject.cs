// Stands in for Microsoft.Xaml.Behaviors.IAttachedObject of the Microsoft.Xaml.Behaviors.Wpf package.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// An object that can be attached to one element at a time.
    /// </summary>
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }
}
