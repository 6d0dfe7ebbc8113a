/*
 * Attaches a NumericRegexValidationRule to a TextBox and keeps the rule's NumericRegexType in step
 * with the behavior's property, which defaults to IntRegex.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonFiles.ValidationRules;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class NumericRegexValidationRuleTextBoxBehavior : BaseValidationRuleTextBoxBehavior
	{
		public static readonly DependencyProperty NumericRegexTypeProperty = DependencyProperty.Register(nameof(NumericRegexType), typeof(NumericRegexType), typeof(NumericRegexValidationRuleTextBoxBehavior), new PropertyMetadata(NumericRegexType.IntRegex, OnNumericRegexTypeChanged));

		private static void OnNumericRegexTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((NumericRegexValidationRuleTextBoxBehavior)d).OnRegexTypeChanged((NumericRegexType)e.NewValue);
		}

		private void OnRegexTypeChanged(NumericRegexType numericRegexType)
		{
			// If the rule has not been created yet, nothing is updated here; CreateValidationRule
			// copies the current value when it builds the rule, so the setting is kept whichever
			// comes first.
			if( _validationRule != null )
			{
				((_validationRule as NumericRegexValidationRule)).NumericRegexType = numericRegexType;
			}
		}

		public NumericRegexType NumericRegexType
		{
			get { return (NumericRegexType)GetValue(NumericRegexTypeProperty); }
			set { SetValue(NumericRegexTypeProperty, value); }
		}

		protected override ValidationRule CreateValidationRule()
		{
			return new NumericRegexValidationRule
			{
				NumericRegexType = NumericRegexType
			};
		}
	}
}
