using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Keeps a popup open while it is clicked, and closes it when the window it belongs to is
    /// clicked outside the popup, unless <see cref="PopupShouldStayOpen"/> is set. Windows close all
    /// such popups through <see cref="ClosePopupsIfNecessary"/>, for example when they lose focus.
    /// </summary>
    public class PopupStaysOpenOnClickBehavior : Behavior<Popup>
    {
        public static readonly DependencyProperty PopupShouldStayOpenProperty = DependencyProperty.Register(
            nameof(PopupShouldStayOpen), typeof(bool), typeof(PopupStaysOpenOnClickBehavior), new PropertyMetadata(false));

        private static readonly List<WeakReference<PopupStaysOpenOnClickBehavior>> _attachedBehaviors = new List<WeakReference<PopupStaysOpenOnClickBehavior>>();

        private Window _window;

        /// <summary>
        /// Pins the popup open: only a forced close closes it.
        /// </summary>
        public bool PopupShouldStayOpen
        {
            get => (bool)GetValue(PopupShouldStayOpenProperty);
            set => SetValue(PopupShouldStayOpenProperty, value);
        }

        /// <summary>
        /// Asks every attached popup to close: all of them when <paramref name="forceClose"/> is true,
        /// otherwise those that are not pinned open and do not have the mouse over them.
        /// </summary>
        public static void ClosePopupsIfNecessary(bool forceClose)
        {
            foreach (PopupStaysOpenOnClickBehavior behavior in GetAttachedBehaviors())
            {
                behavior.ClosePopupIfNecessary(forceClose);
            }
        }

        /// <summary>
        /// Closes the attached popup if it should not stay open.
        /// </summary>
        /// <param name="forceClose">True to close the popup regardless.</param>
        protected virtual void ClosePopupIfNecessary(bool forceClose)
        {
            if (AssociatedObject == null || !AssociatedObject.IsOpen)
            {
                return;
            }

            if (forceClose || (!PopupShouldStayOpen && !AssociatedObject.IsMouseOver))
            {
                AssociatedObject.IsOpen = false;
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.StaysOpen = true;
            AssociatedObject.Opened += OnOpened;
            AssociatedObject.Closed += OnClosed;
            lock (_attachedBehaviors)
            {
                _attachedBehaviors.Add(new WeakReference<PopupStaysOpenOnClickBehavior>(this));
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= OnOpened;
            AssociatedObject.Closed -= OnClosed;
            UnhookWindow();
            lock (_attachedBehaviors)
            {
                _attachedBehaviors.RemoveAll(reference => !reference.TryGetTarget(out PopupStaysOpenOnClickBehavior behavior) || behavior == this);
            }

            base.OnDetaching();
        }

        private static List<PopupStaysOpenOnClickBehavior> GetAttachedBehaviors()
        {
            var behaviors = new List<PopupStaysOpenOnClickBehavior>();
            lock (_attachedBehaviors)
            {
                _attachedBehaviors.RemoveAll(reference => !reference.TryGetTarget(out _));
                foreach (WeakReference<PopupStaysOpenOnClickBehavior> reference in _attachedBehaviors)
                {
                    if (reference.TryGetTarget(out PopupStaysOpenOnClickBehavior behavior))
                    {
                        behaviors.Add(behavior);
                    }
                }
            }

            return behaviors;
        }

        private void OnOpened(object sender, EventArgs e)
        {
            // Clicks inside the popup go to the popup's own window, so a click that reaches the
            // owning window is a click outside the popup.
            UnhookWindow();
            _window = Window.GetWindow(AssociatedObject.PlacementTarget ?? AssociatedObject);
            if (_window != null)
            {
                _window.PreviewMouseDown += OnWindowPreviewMouseDown;
            }
        }

        private void OnClosed(object sender, EventArgs e)
        {
            UnhookWindow();
        }

        private void OnWindowPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClosePopupIfNecessary(false);
        }

        private void UnhookWindow()
        {
            if (_window != null)
            {
                _window.PreviewMouseDown -= OnWindowPreviewMouseDown;
                _window = null;
            }
        }
    }
}
