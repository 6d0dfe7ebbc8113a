// Stands in for Microsoft.Xaml.Behaviors.TriggerActionCollection of the Microsoft.Xaml.Behaviors.Wpf package.
namespace Microsoft.Xaml.Behaviors
{
    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        internal TriggerActionCollection()
        {
        }
    }
}
