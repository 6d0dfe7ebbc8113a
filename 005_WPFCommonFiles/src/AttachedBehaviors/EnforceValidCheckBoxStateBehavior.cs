/*
 * Forces a check box back to a configured state while an error flag is set. OnAttached hooks
 * Loaded and both focus-loss events. The handlers read HasErrors and ValidCheckedState, which are
 * dependency properties so XAML can bind them.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class EnforceValidCheckBoxStateBehavior : Behavior<CheckBox>
	{
		public static readonly DependencyProperty HasErrorsProperty =
			DependencyProperty.Register("HasErrors", typeof(bool), typeof(EnforceValidCheckBoxStateBehavior),
				new PropertyMetadata(false));

		public static readonly DependencyProperty ValidCheckedStateProperty =
			DependencyProperty.Register("ValidCheckedState", typeof(bool), typeof(EnforceValidCheckBoxStateBehavior),
				new PropertyMetadata(false));

		protected override void OnAttached()
		{
			AssociatedObject.Loaded += OnLoaded;
			AssociatedObject.LostFocus += OnLostFocus;
			AssociatedObject.LostKeyboardFocus += OnLostFocus;
		}

		public bool HasErrors
		{
			get => (bool)GetValue(HasErrorsProperty);
			set => SetValue(HasErrorsProperty, value);
		}

		public bool ValidCheckedState
		{
			get => (bool)GetValue(ValidCheckedStateProperty);
			set => SetValue(ValidCheckedStateProperty, value);
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// On load the value is only written when it differs, so a check box with no errors
			// keeps the IsChecked it loaded with.
			if (HasErrors && AssociatedObject.IsChecked != ValidCheckedState)
			{
				AssociatedObject.IsChecked = ValidCheckedState;
			}
		}

		/// <summary>
		/// Both LostFocus and LostKeyboardFocus route here, so one focus change can run the reset
		/// twice.
		/// </summary>
		private void OnLostFocus(object sender, RoutedEventArgs e)
		{
			if (HasErrors)
			{
				AssociatedObject.IsChecked = ValidCheckedState;
			}
		}
	}
}
