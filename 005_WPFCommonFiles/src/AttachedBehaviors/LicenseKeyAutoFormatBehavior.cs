using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;
using SharedManagedTypes;
using WPFCommonFiles.ViewModel;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class LicenseKeyAutoFormatBehavior : Behavior<TextBox>
	{
		public static readonly DependencyProperty WatermarkVMProperty = DependencyProperty.Register(nameof(WatermarkVM), typeof(TrialWatermarkDlgViewModel), typeof(LicenseKeyAutoFormatBehavior));

		private bool _UpdatingText = false;

		protected override void OnAttached()
		{
			AssociatedObject.TextChanged += AssociatedObject_TextChanged;
			AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.TextChanged -= AssociatedObject_TextChanged;
			AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
		}

		public TrialWatermarkDlgViewModel WatermarkVM
		{
			get { return (TrialWatermarkDlgViewModel)GetValue(WatermarkVMProperty); }
			set { SetValue(WatermarkVMProperty, value); }
		}

		private void AssociatedObject_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Setting Text below raises TextChanged again; this flag stops that from recursing.
			if( _UpdatingText == true )
				return;
			// ValueRestorer is given the flag by reference so that it can put the flag back after
			// the action runs.
			ValueRestorer.CallAction(ref _UpdatingText, () =>
			{
				_UpdatingText = true;

				string unformattedKey = AssociatedObject.Text;
				string formattedKey = this.AutoFormatKey(unformattedKey);
				// The caret is computed from the pre-format index against the new text. A dash
				// inserted at the caret pushes the caret past it.
				int newCaretIndex = GetNewCaretIndex(formattedKey, AssociatedObject.CaretIndex);

				// The view model is updated before Text is assigned, so it holds the formatted key
				// as well.
				WatermarkVM.LicenseKey = formattedKey;
				AssociatedObject.Text = formattedKey;
				AssociatedObject.CaretIndex = newCaretIndex;
			});
		}

		private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			int currentIndex = 0;
			if( e.Key == Key.Back )
			{
				// Moving the caret backwards by one if preceding character is dash key - whomever though of having autoformatting with text managment was a sick joke
				currentIndex = AssociatedObject.CaretIndex;  // Get the index of the text where the caret currently is, will decrement the position if adjacent character to the left is a dash
				// Backspace first steps the caret over a dash so that the character before the
				// dash is the one removed.
				if( currentIndex > 0 && AssociatedObject.Text[currentIndex - 1] == '-' )
					AssociatedObject.CaretIndex--;
				return;
			}

			if( e.Key == Key.Delete )
			{
				// Moving the caret forwards by one if following character is a dash key - whomever though of having autoformatting with text managment was a sick joke
				currentIndex = AssociatedObject.CaretIndex;
				// Delete steps over a following dash so that the next key character is the one
				// removed.
				if( currentIndex < AssociatedObject.Text.Length && AssociatedObject.Text[currentIndex] == '-' )
					AssociatedObject.CaretIndex++;
				return;
			}

			return;
		}

		/// <summary>
		/// Autoformats the provided raw license key (adds dashes every five characters).
		/// </summary>
		/// <param name="rawKey">Raw input from the user minus the dashed delimiters.</param>
		/// <returns>The license key with the proper dashs delimiters.</returns>
		private string AutoFormatKey(string rawKey)
		{
			Regex rgxNonAlphaNumericChar = new Regex(NeverTranslateClass.NeverTranslate(@"[^a-zA-Z0-9]"));
			// Everything except ASCII letters and digits is dropped and the rest is upper-cased,
			// so existing dashes are stripped before regrouping.
			string formattedKey = rgxNonAlphaNumericChar.Replace(rawKey, string.Empty).ToUpper();

			// Because this regex does not work on the back or forward delimiters of a string the resulting string needs to be concatenated again.
			formattedKey = Regex.Replace(formattedKey, NeverTranslateClass.NeverTranslate(@".{5}"), NeverTranslateClass.NeverTranslate("$0-"));

			// A dash follows every full group of five, for example "abcde12345" becomes
			// "ABCDE-12345-". The 29-character cap is five groups of five plus four dashes; it
			// cuts the trailing dash and any extra input.
			if( formattedKey.Length > 29 )
				formattedKey = formattedKey.Substring(0, 29);
			return formattedKey;
		}

		private int GetNewCaretIndex(string formattedKey, int currentIndex)
		{
			// We are at the end of the text - we have to return currentIndex or else we get an index out of range exception.
			if( currentIndex >= formattedKey.Length )
				return currentIndex;

			// Save the initial caret index
			int newCaretIndex = currentIndex;

			// If we are before a dash, moving the caret forwards by one. (text is autoformatted to always have the dashes after a caret)
			if( formattedKey[currentIndex] == '-' )
			{
				newCaretIndex++;
			}
			else if( currentIndex > 0 && formattedKey[currentIndex - 1] == '-' ) // If we are after a dash, move the caret forwards by one. (text is autoformatted to always have the dashes after a caret)
			{
				newCaretIndex++;
			}

			return newCaretIndex;
		}
	}
}
