/*
 * Moves focus to the attached element each time it becomes enabled; becoming disabled (NewValue
 * false) does nothing.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class FocusOnEnableBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			AssociatedObject.IsEnabledChanged += OnEnableChanged;
		}

		private void OnEnableChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool) e.NewValue)
			{
				AssociatedObject.Focus();
			}
		}
	}
}
