/*
 * Attached behavior that opens a ToggleButton's ContextMenu with the Down or Enter key and keeps
 * IsChecked in step with the menu. KeyDown marks those keys handled, and KeyUp places the menu
 * against the button using Placement, opens it and checks the button. Closing the menu or losing
 * focus unchecks the button. The menu is read once when the button loads, so without a ContextMenu
 * by then, KeyUp does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ToggleButtonOpenMenuOnDownOrEnterBehavior : Behavior<ToggleButton>
    {
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement",
            typeof(PlacementMode),
            typeof(ToggleButtonOpenMenuOnDownOrEnterBehavior),
            new PropertyMetadata(PlacementMode.Relative));

        private ContextMenu _contextMenu;

        public PlacementMode Placement
        {
            get => (PlacementMode)GetValue(PlacementProperty);
            set => SetValue(PlacementProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.KeyDown += OnKeyDown;
            AssociatedObject.KeyUp += OnKeyUp;
            AssociatedObject.LostFocus += OnButtonLostFocus;
            AssociatedObject.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Captured once, so a ContextMenu assigned after Loaded is not seen.
            _contextMenu = AssociatedObject.ContextMenu;
            if (_contextMenu == null)
            {
                return;
            }

            _contextMenu.Closed += OnContextMenuClosed;
        }

        private void OnContextMenuClosed(object sender, RoutedEventArgs e)
        {
            UncheckToggleButton();
        }

        private void OnButtonLostFocus(object sender, RoutedEventArgs e)
        {
            UncheckToggleButton();
        }

        private void UncheckToggleButton()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.IsChecked = false;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down:
                case Key.Enter:
                    // Key down only marks the event handled; the menu opens on key up.
                    e.Handled = true;
                    break;
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (_contextMenu == null)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Down:
                case Key.Enter:
                {
                    e.Handled = true;
                    // While the button is checked, the key is swallowed and no second open is
                    // attempted.
                    if (AssociatedObject.IsChecked == true)
                    {
                        return;
                    }

                    _contextMenu.PlacementTarget = AssociatedObject;
                    _contextMenu.Placement = Placement;
                    _contextMenu.IsOpen = true;

                    // Checked only after opening; OnContextMenuClosed and OnButtonLostFocus reset
                    // it.
                    AssociatedObject.IsChecked = true;
                    break;
                }
            }
        }
    }
}
