using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	/// <summary>An attached behavior for behaviors for toggle buttons that wish to open their context menu on down arrow key press.</summary>
	public class ToggleButtonOpenMenuOnDownArrowBehavior : Behavior<ToggleButton>
	{
		private ContextMenu _contextMenu;

		/// <summary>Called after the behavior is attached to an AssociatedObject.</summary>
		/// <remarks>
		/// Override this to hook up functionality to the AssociatedObject. Override this to hook up functionality to the AssociatedObject.
		/// </remarks>
		protected override void OnAttached()
		{
			// Key and focus handlers are hooked even without a context menu, so losing focus still
			// unchecks the button.
			AssociatedObject.KeyDown += OnKeyDown;
			AssociatedObject.KeyUp += OnKeyUp;
			AssociatedObject.LostFocus += OnButtonLostFocus;

			// The menu is captured here if already set; a ContextMenu assigned after attaching is
			// picked up on the next key release.
			_contextMenu = AssociatedObject.ContextMenu;
			if (_contextMenu == null)
			{
				return;
			}

			_contextMenu.Closed += OnContextMenuClosed;
		}

		private void OnContextMenuClosed(object sender, System.Windows.RoutedEventArgs e)
		{
			UncheckToggleButton();
		}

		private void OnButtonLostFocus(object sender, System.Windows.RoutedEventArgs e)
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
			if (e.Key != Key.Down)
			{
				return;
			}

			// Handling KeyDown for Down keeps the default arrow navigation from moving focus away
			// before KeyUp opens the menu.
			e.Handled = true;
		}

		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (_contextMenu == null)
			{
				_contextMenu = AssociatedObject.ContextMenu;
				if (_contextMenu == null)
				{
					return;
				}

				_contextMenu.Closed += OnContextMenuClosed;
			}

			if (e.Key != Key.Down)
			{
				return;
			}

			e.Handled = true;
			// Already checked means the menu is open, so a repeated Down does nothing.
			if (AssociatedObject.IsChecked == true)
			{
				return;
			}

			// Placement is relative to the button; checking it marks the menu open until Closed or
			// lost focus unchecks it.
			_contextMenu.PlacementTarget = AssociatedObject;
			_contextMenu.Placement = PlacementMode.Relative;
			_contextMenu.IsOpen = true;
			AssociatedObject.IsChecked = true;
		}
	}
}
