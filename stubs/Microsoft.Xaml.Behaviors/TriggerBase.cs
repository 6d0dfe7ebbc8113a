// Stands in for Microsoft.Xaml.Behaviors.TriggerBase of the Microsoft.Xaml.Behaviors.Wpf package.
using System;
using System.Windows;
using System.Windows.Markup;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Invokes its actions when it fires. Its actions are attached to the same element as the
    /// trigger.
    /// </summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObjectBase
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        internal TriggerBase(Type associatedType)
            : base(associatedType)
        {
            // Held as a dependency property value so the actions inherit the trigger's DataContext.
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }

        internal override void OnAttachedCore()
        {
            Actions.Attach(AssociatedObject);
            base.OnAttachedCore();
        }

        internal override void OnDetachingCore()
        {
            base.OnDetachingCore();
            Actions.Detach();
        }
    }
}
