/*
 * Opens the element's ContextMenu when Enter is pressed and released on the element, placing it
 * against the element with MenuPlacement (Relative by default). KeyDown records the press and
 * KeyUp opens the menu, so both events must reach the element.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class OpenContextMenuOnEnterBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Registered under the name MenuPlacement, which is the name to use in XAML and bindings.
		/// </summary>
		public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register("MenuPlacement", typeof(PlacementMode), typeof(OpenContextMenuOnEnterBehavior), new PropertyMetadata(PlacementMode.Relative));

		private ContextMenu _contextMenu;
		private bool _enterPressDetected;

		public PlacementMode MenuPlacement
		{
			get { return (PlacementMode)GetValue(PlacementProperty); }
			set { SetValue(PlacementProperty, value); }
		}

		protected override void OnAttached()
		{
			AssociatedObject.KeyDown += new KeyEventHandler(OnKeyDown);
			AssociatedObject.KeyUp += new KeyEventHandler(OnKeyUp);
			// The menu is captured here if already set; a ContextMenu assigned after attaching is
			// picked up on the next key release.
			_contextMenu = AssociatedObject.ContextMenu;
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if( e.Key == Key.Enter )
			{
				_enterPressDetected = true;
			}
		}

		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			if( _contextMenu == null )
				_contextMenu = AssociatedObject.ContextMenu;

			if( _contextMenu == null )
				return;

			if( e.Key != Key.Enter )
				return;

			// Once a menu exists, every Enter release is marked handled, even when the menu is
			// already open or no matching press was seen.
			e.Handled = true;

			if( _contextMenu.IsOpen )
				return;

			if( !_enterPressDetected )
			{
				return;
			}

			_contextMenu.PlacementTarget = AssociatedObject;
			_contextMenu.Placement = MenuPlacement;
			_contextMenu.IsOpen = true;
			// Clearing the flag means each opening needs a fresh Enter press; if the menu was
			// already open, the method returns earlier and the flag stays set.
			_enterPressDetected = false;
		}
	}
}
