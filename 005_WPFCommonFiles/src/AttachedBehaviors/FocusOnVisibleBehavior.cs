/*
 * Moves keyboard focus to the element each time it becomes visible; hiding the element does
 * nothing, and the handler is removed on detach.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class FocusOnVisibleBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.IsVisibleChanged += OnVisibleChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.IsVisibleChanged -= OnVisibleChanged;
		}

		private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if( (bool)e.NewValue )
			{
				AssociatedObject.Focus();
			}
		}
	}
}
