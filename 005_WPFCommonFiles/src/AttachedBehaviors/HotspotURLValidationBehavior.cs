/*
 * Attaches a validation rule to a TextBox that accepts the text only when
 * EffectHelper.HasHotspotProtocol approves it after trimming. A null value fails with the same
 * message.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class HotspotURLValidationBehavior : BaseValidationRuleTextBoxBehavior
	{
		protected override void OnAttached()
		{
			AssociatedObject.GotFocus += OnGotFocus;

			base.OnAttached();
		}

		private void OnGotFocus(object sender, RoutedEventArgs e)
		{
			// Pushing the text to the source on focus makes the binding validate at once, so the
			// error shows as soon as the box gets focus.
			AssociatedObject.GetBindingExpression(TextBox.TextProperty).UpdateSource();
		}

		protected override ValidationRule CreateValidationRule()
		{
			return new HotspotURLValidationRule();
		}

		private class HotspotURLValidationRule : ValidationRule
		{
			public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
			{
				if( value == null )
				{
					return new ValidationResult(false, WPFElementsRes.Properties.Resources.IDS_URLValidationRuleText);
				}

				// The text is trimmed first, so surrounding spaces never reach the check.
				if( !EffectHelper.HasHotspotProtocol(((string)value).Trim()) )
				{
					return new ValidationResult(false, WPFElementsRes.Properties.Resources.IDS_URLValidationRuleText);
				}

				return new ValidationResult(true, null);
			}
		}
	}
}
