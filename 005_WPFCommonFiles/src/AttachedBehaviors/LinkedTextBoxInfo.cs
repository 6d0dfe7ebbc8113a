/*
 * Describes a linked text box as a Freezable, so instances can be declared in XAML and have their
 * dependency properties bound: an error flag, a current value and an initial valid value. Setting
 * InitialValidLinkedValue copies it into the plain LinkedValidText property through a change
 * callback.
 */
using System.Windows;
using System.Windows.Controls;
using SharedManagedTypes;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class LinkedTextBoxInfo : Freezable
	{
		/// <summary>
		/// Freezable needs this factory to create new instances when it is cloned.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return new LinkedTextBoxInfo();
		}

		/// <summary>
		/// This is an ordinary CLR property, so it raises no change notification and cannot be a
		/// binding target.
		/// </summary>
		public string LinkedValidText { get; set; }

		public bool LinkedHasErrors
		{
			get { return (bool)GetValue(LinkedHasErrorsProperty); }
			set { SetValue(LinkedHasErrorsProperty, value); }
		}

		public string LinkedValue
		{
			get { return (string)GetValue(LinkedValueProperty); }
			set { SetValue(LinkedValueProperty, value); }
		}

		/// <summary>
		/// The callback runs only when the value actually changes, so leaving
		/// InitialValidLinkedValue at its empty-string default never fires it and LinkedValidText
		/// stays null.
		/// </summary>
		private static void OnInitalValidValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var linkedTextBoxInfo = (LinkedTextBoxInfo)d;
			linkedTextBoxInfo.LinkedValidText = linkedTextBoxInfo.InitialValidLinkedValue;
		}

		public string InitialValidLinkedValue
		{
			get { return (string)GetValue(InitialValidLinkedValueProperty); }
			set { SetValue(InitialValidLinkedValueProperty, value); }
		}

		public static readonly DependencyProperty LinkedHasErrorsProperty = DependencyProperty.Register(nameof(LinkedHasErrors), typeof(bool), typeof(LinkedTextBoxInfo), new PropertyMetadata(false));
		public static readonly DependencyProperty LinkedValueProperty = DependencyProperty.Register(nameof(LinkedValue), typeof(string), typeof(LinkedTextBoxInfo), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty InitialValidLinkedValueProperty = DependencyProperty.Register(nameof(InitialValidLinkedValue), typeof(string), typeof(LinkedTextBoxInfo), new PropertyMetadata(string.Empty, OnInitalValidValueChanged));
	}
}
