/*
 * When Escape is pressed, moves keyboard focus from the element to the next one in tab order. The
 * key event is not marked handled, so it keeps routing.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class LoseFocusOnEscapeBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.KeyDown += new KeyEventHandler(OnAttachedTextBoxKeyDown);
		}

		private void OnAttachedTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if( e.Key != Key.Escape )
				return;

			AssociatedObject.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
		}
	}
}
