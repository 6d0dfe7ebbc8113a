// Stands in for Microsoft.Xaml.Behaviors.TriggerCollection of the Microsoft.Xaml.Behaviors.Wpf package.
namespace Microsoft.Xaml.Behaviors
{
    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        internal TriggerCollection()
        {
        }
    }
}
