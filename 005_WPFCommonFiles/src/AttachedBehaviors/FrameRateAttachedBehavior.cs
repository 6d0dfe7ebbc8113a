/*
 * Keeps an editable frame-rate combo box from being left holding rejected text. _validText stores
 * the last text seen while HasErrors was false: it is set on Loaded, then on every text input and
 * selection change. When focus leaves, the text is restored from _validText if HasErrors is true,
 * and a typed value that parses to 0 selects item 0. LostFocus is ignored while the drop-down
 * popup is open or the inner edit box has focus, since focus is then only moving inside the combo
 * box.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class FrameRateAttachedBehavior : Behavior<ComboBox>
	{
		public static readonly DependencyProperty HasErrorsProperty =
			DependencyProperty.Register("HasErrors", typeof(bool), typeof(FrameRateAttachedBehavior),
				new PropertyMetadata(false));

		private ComboBox _attachedElement;
		private string _validText;

		public bool HasErrors
		{
			get => (bool)GetValue(HasErrorsProperty);
			set => SetValue(HasErrorsProperty, value);
		}

		protected override void OnAttached()
		{
			_attachedElement = AssociatedObject;
			_attachedElement.Loaded += OnLoaded;
			_attachedElement.LostFocus += OnLostFocus;
			_attachedElement.LostKeyboardFocus += OnKeyboardFocusLost;
			_attachedElement.SelectionChanged += OnSelectionChanged;
			// Passing true receives text input even after the inner text box marks it handled, so
			// typing still refreshes the snapshot.
			_attachedElement.AddHandler(UIElement.TextInputEvent, new RoutedEventHandler(AttachedElementTextInput), true);
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			_validText = _attachedElement.Text;
		}

		private void OnLostFocus(object sender, RoutedEventArgs e)
		{
			if (IsPopupOpen() || IsEditableTextBoxFocused())
			{
				return;
			}

			if (HasErrors)
			{
				_attachedElement.Text = _validText;
			}

			ChangeTextZeroToAutomatic();
		}

		/// <summary>
		/// Unlike OnLostFocus, this handler does not skip when the inner edit box is focused; it
		/// only waits out an open popup.
		/// </summary>
		private void OnKeyboardFocusLost(object sender, RoutedEventArgs e)
		{
			if (IsPopupOpen())
			{
				return;
			}

			if (HasErrors)
			{
				_attachedElement.Text = _validText;
			}

			ChangeTextZeroToAutomatic();
		}

		private void AttachedElementTextInput(object sender, RoutedEventArgs e)
		{
			if (!HasErrors)
			{
				_validText = _attachedElement.Text;
			}
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!HasErrors)
			{
				_validText = _attachedElement.Text;
			}
		}

		private bool IsPopupOpen()
		{
			var popup = AssociatedObject.FindChildInVisualTree<Popup>(child => (child as Popup).Name == NeverTranslateClass.NeverTranslate("PART_Popup"));
			if (popup == null)
			{
				return false;
			}

			if (popup.IsOpen)
			{
				return true;
			}

			return false;
		}

		private bool IsEditableTextBoxFocused()
		{
			var textBox = AssociatedObject.FindChildInVisualTree<TextBox>(child => (child as TextBox).Name == NeverTranslateClass.NeverTranslate("PART_EditableTextBox"));
			if (textBox == null)
			{
				return false;
			}

			if (textBox.IsFocused)
			{
				return true;
			}

			return false;
		}

		private void ChangeTextZeroToAutomatic()
		{
			var textBox = AssociatedObject.FindChildInVisualTree<TextBox>(child => (child as TextBox).Name == NeverTranslateClass.NeverTranslate("PART_EditableTextBox"));

			if (textBox != null)
			{
				int frameRateValue = -1;
				if (!int.TryParse(textBox.Text, out frameRateValue))
				{
					return;
				}

				// Typing "0" and tabbing away selects the first entry. "30" or "abc" leaves the
				// selection unchanged, because "abc" fails to parse and "30" is not zero.
				if (frameRateValue == 0)
				{
					AssociatedObject.SelectedIndex = 0;
				}
			}
		}
	}
}
