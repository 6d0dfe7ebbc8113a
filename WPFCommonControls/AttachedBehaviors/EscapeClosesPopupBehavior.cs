using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Closes the popup when Escape is pressed in it. The popups open with this behavior are kept
    /// in opening order, so that a window can close the most recently opened one on Escape through
    /// <see cref="CloseActivePopup"/>.
    /// </summary>
    public class EscapeClosesPopupBehavior : Behavior<Popup>
    {
        private static readonly List<Popup> _openPopups = new List<Popup>();

        /// <summary>
        /// Closes the most recently opened popup that is still open; does nothing when none is.
        /// </summary>
        public static void CloseActivePopup()
        {
            for (int i = _openPopups.Count - 1; i >= 0; i--)
            {
                Popup popup = _openPopups[i];
                _openPopups.RemoveAt(i);
                if (popup.IsOpen)
                {
                    popup.IsOpen = false;
                    return;
                }
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Opened += OnOpened;
            AssociatedObject.Closed += OnClosed;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            if (AssociatedObject.IsOpen)
            {
                _openPopups.Add(AssociatedObject);
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= OnOpened;
            AssociatedObject.Closed -= OnClosed;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            _openPopups.Remove(AssociatedObject);
            base.OnDetaching();
        }

        private void OnOpened(object sender, EventArgs e)
        {
            _openPopups.Remove(AssociatedObject);
            _openPopups.Add(AssociatedObject);
        }

        private void OnClosed(object sender, EventArgs e)
        {
            _openPopups.Remove(AssociatedObject);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && AssociatedObject.IsOpen)
            {
                AssociatedObject.IsOpen = false;
                e.Handled = true;
            }
        }
    }
}
