using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors;

/// <summary>
/// When a ToggleButton is checked by clicking, show its context menu; uncheck the button when the menu closes
/// or the button loses focus.
/// </summary>
public class ToggleButtonOpenMenuOnClickBehavior : Behavior<ToggleButton>
{
	private ContextMenu _contextMenu;

	protected override void OnAttached()
	{
		AssociatedObject.Click += OnButtonClick;
		AssociatedObject.LostFocus += OnButtonLostFocus;
		// Subscribed on Loaded because the ContextMenu may not be set yet when the behavior
		// attaches.
		AssociatedObject.Loaded += OnLoaded;
	}

	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		// The menu is read once on load; a ContextMenu assigned later is never shown or hooked.
		_contextMenu = AssociatedObject.ContextMenu;

		if (_contextMenu is null)
			return;

		// Make sure that the toggle button will be unchecked when the user closes the context menu.
		_contextMenu.Closed += OnContextMenuClosed;
	}

	private void OnContextMenuClosed(object sender, RoutedEventArgs e) => UncheckToggleButton();

	private void OnButtonLostFocus(object sender, RoutedEventArgs e) => UncheckToggleButton();

	private void UncheckToggleButton()
	{
		if (AssociatedObject is null)
			return;

		AssociatedObject.IsChecked = false;
	}

	private void OnButtonClick(object sender, RoutedEventArgs e)
	{
		if (_contextMenu is null)
			return;

		// Open or close the context menu on the button to match its checked state.
		_contextMenu.PlacementTarget = AssociatedObject;
		// Clicking flips IsChecked before this runs, so a checked button opens the menu and an
		// unchecked one closes it; null counts as unchecked.
		_contextMenu.IsOpen = AssociatedObject.IsChecked ?? false;
	}
}
