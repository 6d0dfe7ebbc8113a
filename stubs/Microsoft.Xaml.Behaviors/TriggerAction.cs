// Stands in for Microsoft.Xaml.Behaviors.TriggerAction of the Microsoft.Xaml.Behaviors.Wpf package.
using System;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// An action that a trigger invokes.
    /// </summary>
    public abstract class TriggerAction : AttachedObjectBase
    {
        internal TriggerAction(Type associatedType)
            : base(associatedType)
        {
        }

        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }
}
