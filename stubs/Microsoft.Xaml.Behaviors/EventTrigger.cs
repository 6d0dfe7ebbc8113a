// Stands in for Microsoft.Xaml.Behaviors.EventTrigger of the Microsoft.Xaml.Behaviors.Wpf package.
using System;
using System.Reflection;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Invokes its actions, with the event's arguments, whenever the element raises the event
    /// named by EventName.
    /// </summary>
    public class EventTrigger : TriggerBase<DependencyObject>
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger),
                new FrameworkPropertyMetadata("Loaded", OnEventNameChanged));

        private static readonly MethodInfo OnEventImplMethod =
            typeof(EventTrigger).GetMethod(nameof(OnEventImpl), BindingFlags.NonPublic | BindingFlags.Instance);

        private EventInfo _hookedEvent;
        private Delegate _handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        protected virtual void OnEvent(EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            HookEvent();
        }

        protected override void OnDetaching()
        {
            UnhookEvent();
            base.OnDetaching();
        }

        private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.AssociatedObject != null)
            {
                trigger.UnhookEvent();
                trigger.HookEvent();
            }
        }

        /// <summary>
        /// Listens only on AssociatedObject. The library's trigger can also take its event from
        /// another element through SourceObject or SourceName, which this stub lacks.
        /// </summary>
        private void HookEvent()
        {
            if (AssociatedObject == null || string.IsNullOrEmpty(EventName))
            {
                return;
            }

            var eventInfo = AssociatedObject.GetType().GetEvent(EventName)
                ?? throw new ArgumentException($"{AssociatedObject.GetType().Name} has no event named {EventName}.");
            _handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, OnEventImplMethod);
            eventInfo.AddEventHandler(AssociatedObject, _handler);
            _hookedEvent = eventInfo;
        }

        private void UnhookEvent()
        {
            if (_hookedEvent != null)
            {
                _hookedEvent.RemoveEventHandler(AssociatedObject, _handler);
                _hookedEvent = null;
                _handler = null;
            }
        }

        private void OnEventImpl(object sender, EventArgs eventArgs)
        {
            OnEvent(eventArgs);
        }
    }
}
