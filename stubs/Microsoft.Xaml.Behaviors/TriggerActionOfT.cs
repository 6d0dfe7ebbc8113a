// Stands in for Microsoft.Xaml.Behaviors.TriggerAction<T> of the Microsoft.Xaml.Behaviors.Wpf package.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// A trigger action for elements of type T.
    /// </summary>
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
