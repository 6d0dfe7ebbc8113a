/*
 * Attaches a validation rule to a TextBox that, while EnforceEvenNumberedDimensions is true (the
 * default), accepts only text that parses as an even int. The rule keeps a reference to its
 * behavior and reads the flag at each validation, so a change takes effect at the next validation
 * without rebuilding the rule.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class OddDimensionValidationBehavior : BaseValidationRuleTextBoxBehavior
	{
		private class OddDimensionValidationRule : ValidationRule
		{
			private readonly OddDimensionValidationBehavior _behavior;

			internal OddDimensionValidationRule(OddDimensionValidationBehavior behavior)
			{
				_behavior = behavior;
			}

			public override ValidationResult Validate(object value, CultureInfo cultureInfo)
			{
				if( !_behavior.EnforceEvenNumberedDimensions )
				{
					return new ValidationResult(true, null);
				}

				var stringValue = ((string)value).Trim();
				int intValue;
				var isInValidValue = false;

				// Worked cases after trimming: " 8 " parses to 8 and passes; "7" gives 7 % 2 == 1
				// and fails; "abc" or an empty string fails to parse and gets the same error
				// message.
				if( int.TryParse(stringValue, out intValue) )
				{
					if( intValue % 2 == 1 )
					{
						isInValidValue = true;
					}
				}
				else
				{
					// Text can't be parsed into an int. Return validation error.
					isInValidValue = true;
				}

				if( isInValidValue )
				{
					return new ValidationResult(false, WPFElementsRes.Properties.Resources.IDS_Exporter_Dialog_DimensionValidationRuleText);
				}

				return new ValidationResult(true, null);
			}
		}

		public static readonly DependencyProperty EnforceEvenNumberedDimensionsProperty = DependencyProperty.Register(nameof(EnforceEvenNumberedDimensions), typeof(bool), typeof(OddDimensionValidationBehavior), new PropertyMetadata(true));

		protected override ValidationRule CreateValidationRule()
		{
			return new OddDimensionValidationRule(this);
		}

		public bool EnforceEvenNumberedDimensions
		{
			get { return (bool)GetValue(EnforceEvenNumberedDimensionsProperty); }
			set { SetValue(EnforceEvenNumberedDimensionsProperty, value); }
		}
	}
}
