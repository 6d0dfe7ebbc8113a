// Stands in for System.Windows.Interactivity.Behavior<T>, the older name of Microsoft.Xaml.Behaviors.Behavior<T>.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A behavior for elements of type T; it lives in the same behavior collections as the
    /// Microsoft.Xaml.Behaviors ones.
    /// </summary>
    public abstract class Behavior<T> : Microsoft.Xaml.Behaviors.Behavior<T> where T : DependencyObject
    {
    }
}
