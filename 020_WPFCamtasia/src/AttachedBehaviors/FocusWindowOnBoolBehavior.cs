/*
 * Moves keyboard focus to a bound window whenever the TakeFocus property turns true. The
 * property's change callback passes the new value to an instance method, which hands TargetWindow
 * to a shared focus helper. Turning the property false does nothing, and the callback runs only on
 * a change, so the value must go false again before another true can refocus.
 */
using System.Windows;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class FocusWindowOnBoolBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty TargetWindowProperty =
            DependencyProperty.Register
            (
                "TargetWindow",
                typeof(Window),
                typeof(FocusWindowOnBoolBehavior),
                new PropertyMetadata(null)
            );

        public static readonly DependencyProperty TakeFocusProperty =
            DependencyProperty.Register
            (
                "TakeFocus",
                typeof(bool),
                typeof(FocusWindowOnBoolBehavior),
                new PropertyMetadata(false, OnTakeFocusChanged)
            );

        public Window TargetWindow
        {
            get { return (Window)GetValue(TargetWindowProperty); }
            set { SetValue(TargetWindowProperty, value); }
        }

        public bool TakeFocus
        {
            get { return (bool)GetValue(TakeFocusProperty); }
            set { SetValue(TakeFocusProperty, value); }
        }

        private static void OnTakeFocusChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as FocusWindowOnBoolBehavior)?.OnTakeFocusChanged((bool)e.NewValue);
        }

        public void OnTakeFocusChanged(bool takeFocus)
        {
            if (takeFocus)
            {
                WPFSharedFiles.AttachedBehaviors.ForceLostFocusBehavior.SetFocusToWindow(TargetWindow);
            }
        }
    }
}
