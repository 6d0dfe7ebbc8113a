// Stands in for Microsoft.Xaml.Behaviors.TriggerBase<T> of the Microsoft.Xaml.Behaviors.Wpf package.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A trigger for elements of type T.
    /// </summary>
    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected TriggerBase()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
