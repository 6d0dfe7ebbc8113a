/*
 * Connects a WPF window's keyboard and activation events to a KeyboardShortcutListenerLogic
 * instance, which does the actual shortcut handling. When the behavior is attached, it builds that
 * logic from three bindable services plus wrappers for the keyboard, the focus manager and a new
 * stopwatch, then subscribes to the window's events. Each handler passes its event on to the logic
 * along with the window.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;

namespace WPFCamtasia.Shortcuts
{
    [ExcludeFromCodeCoverage]
    public class KeyboardShortcutListener : Behavior<Window>
    {
        /// <summary>
        /// Registered without metadata, so these properties read as null until they are set or
        /// bound.
        /// </summary>
        public static readonly DependencyProperty PlayerProviderProperty = DependencyProperty.Register(
            "PlayerProvider", typeof(IPlayerProvider), typeof(KeyboardShortcutListener));

        public static readonly DependencyProperty CanvasModeViewModelProperty = DependencyProperty.Register(
            "CanvasModeViewModel", typeof(ICanvasModeViewModel), typeof(KeyboardShortcutListener));

        public static readonly DependencyProperty EnabledStateProperty = DependencyProperty.Register(
            "EnabledState", typeof(IEnabledState), typeof(KeyboardShortcutListener));

        private KeyboardShortcutListenerLogic _keyboardShortcutListenerLogic;

        protected override void OnAttached()
        {
            // The three property values are read only once, here. A value that is set or re-bound
            // after attachment never reaches the logic.
            _keyboardShortcutListenerLogic = new KeyboardShortcutListenerLogic(PlayerProvider, CanvasModeViewModel, EnabledState,
                new KeyboardWrapper(), new FocusManagerWrapper(), new StopwatchWrapper(new System.Diagnostics.Stopwatch()));
            // Passing true (handledEventsToo) means keys that a focused child control already
            // marked as handled still reach the logic.
            AssociatedObject.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(OnKeyDown), true);
            AssociatedObject.AddHandler(UIElement.KeyUpEvent, new KeyEventHandler(OnKeyUp), true);
            AssociatedObject.Activated += OnActivated;
            AssociatedObject.Deactivated += OnDeactivated;
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            _keyboardShortcutListenerLogic.HandleKeyUp(e.Key, AssociatedObject);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Key down passes only the repeat flag, not the key itself, while key up passes the
            // key.
            _keyboardShortcutListenerLogic.HandleKeyDown(e.IsRepeat, AssociatedObject);
        }

        private void OnActivated(object sender, EventArgs e)
        {
            _keyboardShortcutListenerLogic.WindowActivated(AssociatedObject);
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            // Unlike activation, deactivation does not pass the window on.
            _keyboardShortcutListenerLogic.WindowDeactivated();
        }

        public IPlayerProvider PlayerProvider
        {
            get { return (IPlayerProvider) GetValue(PlayerProviderProperty); }
            set { SetValue(PlayerProviderProperty, value); }
        }

        public ICanvasModeViewModel CanvasModeViewModel
        {
            get { return (ICanvasModeViewModel) GetValue(CanvasModeViewModelProperty); }
            set { SetValue(CanvasModeViewModelProperty, value); }
        }

        public IEnabledState EnabledState
        {
            get { return (IEnabledState) GetValue(EnabledStateProperty); }
            set { SetValue(EnabledStateProperty, value); }
        }
    }
}
