// Stands in for Microsoft.Xaml.Behaviors.Behavior of the Microsoft.Xaml.Behaviors.Wpf package.
using System;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Adds functionality to the element it is attached to.
    /// </summary>
    public abstract class Behavior : AttachedObjectBase
    {
        internal Behavior(Type associatedType)
            : base(associatedType)
        {
        }
    }
}
