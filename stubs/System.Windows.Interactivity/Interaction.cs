// Stands in for System.Windows.Interactivity.Interaction, the older name of Microsoft.Xaml.Behaviors.Interaction.
using Microsoft.Xaml.Behaviors;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// The behaviors attached to an element (XAML: Interaction.Behaviors); the same collection as
    /// Microsoft.Xaml.Behaviors.Interaction gives.
    /// </summary>
    public static class Interaction
    {
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            return Microsoft.Xaml.Behaviors.Interaction.GetBehaviors(obj);
        }
    }
}
