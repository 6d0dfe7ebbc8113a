/*
 * Executes a bound command after a ScrollViewer scroll change leaves the view at the bottom, or
 * whenever its content is shorter than the viewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class ExecuteCommandAtEndOfScrollBehavior : Behavior<ScrollViewer>
	{
			public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(ExecuteCommandAtEndOfScrollBehavior));

			protected override void OnAttached()
			{
				AssociatedObject.ScrollChanged += OnScrollChanged;
			}

			private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
			{
				var ScrollableHeight = AssociatedObject.ScrollableHeight;

				// Because && binds tighter than ||, this reads as (scrollable and at the bottom)
				// or (content shorter than viewport). For example, ScrollableHeight 400 with
				// VerticalOffset 400 fires, and when ScrollableHeight is 0 only the second clause
				// can fire. It fires on every qualifying change, with a null parameter and no
				// CanExecute check.
				if ((ScrollableHeight != 0) && (AssociatedObject.VerticalOffset == ScrollableHeight) ||
				 AssociatedObject.ExtentHeight < AssociatedObject.ActualHeight)
				{
					Command?.Execute(null);
				}
			}

			public ICommand Command
			{
				get
				{
					return (ICommand) GetValue(CommandProperty);
				}
				set
				{
					SetValue(CommandProperty, value);
				}
			}
	}
}
