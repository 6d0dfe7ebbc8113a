// Stands in for Microsoft.Xaml.Behaviors.BehaviorCollection of the Microsoft.Xaml.Behaviors.Wpf package.
namespace Microsoft.Xaml.Behaviors
{
    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        internal BehaviorCollection()
        {
        }
    }
}
