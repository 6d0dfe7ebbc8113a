/*
 * Turns space and enter key activity inside an element into bound commands. PreviewKeyDown and
 * PreviewKeyUp tunnel through the element for its descendants, and both go to one
 * KeyPressInterceptor, whose answer decides whether the key event is marked handled. The
 * interceptor raises events for a space press, an enter press, and the start and end of a space
 * hold. Each command property's change callback subscribes the matching relay handler while a
 * command is set and unsubscribes it when the command is cleared. Each relay executes its command
 * with a null parameter.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.UI;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// General purpose Behavior for intercepting key presses in child controls that would not generally be notable.
    /// Can also be used to intercept native key presses on top of input bindings that have already been set.
    /// ------  For example  ------
    /// Say we want to intercept the space bar key press or longer than average space bar holds to allow easy
    /// impromptu playback toggling in our application.  We would register to changes by simply doing the following:
    ///     <i:Interaction.Behaviors>
    ///         <WPFCamtasia:KeyPressInterceptorBehavior SpaceWasPressed="{Binding ToggleKeyPlayCommand}"
    ///                                                  SpaceHoldStarted="{Binding StartHoldKeyCommand}"
    ///                                                  SpaceHoldCompleted="{Binding ReturnToPreviousKeyStateCommand}"
    ///         </WPFCamtasia:KeyPressInterceptorBehavior>
    ///     </i:Interaction.Behaviors>
    /// ------------------------------------    
    /// </summary>
    public class KeyPressInterceptorBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// One instance per behavior; it receives every preview key event and raises the four
        /// events relayed below.
        /// </summary>
        private readonly KeyPressInterceptor _keyPressInterceptor = new KeyPressInterceptor();

        /// <summary>
        /// The default is null, so no relay is subscribed until a command is bound.
        /// </summary>
        public static readonly DependencyProperty SpaceWasPressedProperty =
            DependencyProperty.Register("SpaceWasPressed", typeof(ICommand), typeof(KeyPressInterceptorBehavior), new PropertyMetadata(null, OnSpaceWasPressedCommandChanged));

        public static readonly DependencyProperty EnterWasPressedProperty =
            DependencyProperty.Register("EnterWasPressed", typeof(ICommand), typeof(KeyPressInterceptorBehavior), new PropertyMetadata(null, OnEnterWasPressedCommandChanged));

        public static readonly DependencyProperty SpaceHoldStartedProperty =
            DependencyProperty.Register("SpaceHoldStarted", typeof(ICommand), typeof(KeyPressInterceptorBehavior), new PropertyMetadata(null, OnSpaceHoldStartedCommandChanged));

        public static readonly DependencyProperty SpaceHoldCompletedProperty =
            DependencyProperty.Register("SpaceHoldCompleted", typeof(ICommand), typeof(KeyPressInterceptorBehavior), new PropertyMetadata(null, OnSpaceHoldCompletedCommandChanged));

        public ICommand SpaceWasPressed
        {
            get => (ICommand)GetValue(SpaceWasPressedProperty);
            set => SetValue(SpaceWasPressedProperty, value);
        }

        public ICommand EnterWasPressed
        {
            get => (ICommand)GetValue(EnterWasPressedProperty);
            set => SetValue(EnterWasPressedProperty, value);
        }

        public ICommand SpaceHoldStarted
        {
            get => (ICommand)GetValue(SpaceHoldStartedProperty);
            set => SetValue(SpaceHoldStartedProperty, value);
        }

        public ICommand SpaceHoldCompleted
        {
            get => (ICommand)GetValue(SpaceHoldCompletedProperty);
            set => SetValue(SpaceHoldCompletedProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Down and up share one handler; KeyEventArgs.IsUp is passed along so the interceptor
            // can tell them apart.
            AssociatedObject.PreviewKeyDown += AssociatedObjectOnPreviewKeyEvent;
            AssociatedObject.PreviewKeyUp += AssociatedObjectOnPreviewKeyEvent;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewKeyDown -= AssociatedObjectOnPreviewKeyEvent;
            AssociatedObject.PreviewKeyUp -= AssociatedObjectOnPreviewKeyEvent;
            // Only the SpaceWasPressed relay is removed here; the other three stay subscribed to
            // the interceptor until their commands are set to null.
            _keyPressInterceptor.SpaceWasPressed -= KeyPressInterceptorSpaceWasPressed;
        }

        private static void OnSpaceWasPressedCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as KeyPressInterceptorBehavior;
            if (behavior == null)
            {
                return;
            }

            // Removing before adding keeps at most one subscription; replacing command A with
            // command B would otherwise attach the relay twice and run B twice per press. Removing
            // a handler that was never added has no effect.
            if (e.NewValue != null)
            {
                behavior._keyPressInterceptor.SpaceWasPressed -= behavior.KeyPressInterceptorSpaceWasPressed;
                behavior._keyPressInterceptor.SpaceWasPressed += behavior.KeyPressInterceptorSpaceWasPressed;
            }
            else
            {
                behavior._keyPressInterceptor.SpaceWasPressed -= behavior.KeyPressInterceptorSpaceWasPressed;
            }
        }

        private static void OnEnterWasPressedCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as KeyPressInterceptorBehavior;
            if (behavior == null)
            {
                return;
            }

            // Same remove-then-add pattern as for SpaceWasPressed, so the enter relay is never
            // subscribed twice.
            if (e.NewValue != null)
            {
                behavior._keyPressInterceptor.EnterWasPressed -= behavior.KeyPressInterceptorEnterWasPressed;
                behavior._keyPressInterceptor.EnterWasPressed += behavior.KeyPressInterceptorEnterWasPressed;
            }
            else
            {
                behavior._keyPressInterceptor.EnterWasPressed -= behavior.KeyPressInterceptorEnterWasPressed;
            }
        }

        private static void OnSpaceHoldStartedCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as KeyPressInterceptorBehavior;
            if (behavior == null)
            {
                return;
            }

            // Same remove-then-add pattern, applied to the start of a space hold.
            if (e.NewValue != null)
            {
                behavior._keyPressInterceptor.SpaceHoldStarted -= behavior.KeyPressInterceptorSpaceHoldStarted;
                behavior._keyPressInterceptor.SpaceHoldStarted += behavior.KeyPressInterceptorSpaceHoldStarted;
            }
            else
            {
                behavior._keyPressInterceptor.SpaceHoldStarted -= behavior.KeyPressInterceptorSpaceHoldStarted;
            }
        }

        private static void OnSpaceHoldCompletedCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as KeyPressInterceptorBehavior;
            if (behavior == null)
            {
                return;
            }

            // Same remove-then-add pattern, applied to the end of a space hold.
            if (e.NewValue != null)
            {
                behavior._keyPressInterceptor.SpaceHoldCompleted -= behavior.KeyPressInterceptorSpaceHoldCompleted;
                behavior._keyPressInterceptor.SpaceHoldCompleted += behavior.KeyPressInterceptorSpaceHoldCompleted;
            }
            else
            {
                behavior._keyPressInterceptor.SpaceHoldCompleted -= behavior.KeyPressInterceptorSpaceHoldCompleted;
            }
        }

        private void AssociatedObjectOnPreviewKeyEvent(object sender, KeyEventArgs keyEventArgs)
        {
            // Handled is overwritten with the interceptor's answer, so a false result also clears
            // a Handled value set earlier on this route. A true result on the preview event keeps
            // the key from the focused child and its bubbling KeyDown or KeyUp.
            keyEventArgs.Handled = _keyPressInterceptor.KeyPressHandled(keyEventArgs.Key, keyEventArgs.OriginalSource, keyEventArgs.IsRepeat, keyEventArgs.IsUp);
        }

        private void KeyPressInterceptorSpaceWasPressed(object sender, EventArgs e)
        {
            // The command is read at event time and may be null; CanExecute is not checked before
            // Execute.
            SpaceWasPressed?.Execute(null);
        }

        private void KeyPressInterceptorEnterWasPressed(object sender, EventArgs e)
        {
            EnterWasPressed?.Execute(null);
        }

        private void KeyPressInterceptorSpaceHoldStarted(object sender, EventArgs e)
        {
            SpaceHoldStarted?.Execute(null);
        }

        private void KeyPressInterceptorSpaceHoldCompleted(object sender, EventArgs e)
        {
            SpaceHoldCompleted?.Execute(null);
        }
    }
}
