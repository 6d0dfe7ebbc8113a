using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using NeverTranslateNS;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.AttachedBehaviors;

/// <summary>
/// Using an attached behavior supporting general types, this class overrides the base behavior's CreateValidationRule()
/// function to specifically create a TimeStamp validation rule and return it. This TimeStamp validation behavior can then
/// be used/attached on a TextBox.
/// </summary>
public class TimeStampValidationBehavior : BaseValidationRuleTextBoxBehavior
{
	protected override ValidationRule CreateValidationRule() => new TimeStampValidationRule();

	/// <summary>
	/// For TimeStamp, this rule enforces numeric characters with colons and semicolons as separators, and also
	/// allows minus and plus characters (`+` and `-`).
	/// </summary>
	private class TimeStampValidationRule : ValidationRule
	{
		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			// A null value throws here, since the cast succeeds but Trim() is then called on null.
			string sValue = (string)value;

			sValue = sValue.Trim();

			// Blank or whitespace-only input counts as valid, so an empty field never shows an
			// error.
			if (sValue == NeverTranslateClass.NeverTranslate("\r") || string.IsNullOrEmpty(sValue))
				return new ValidationResult(true, null);

			// Only the character set is checked, not the order or count, so "::+-" and
			// "12:30:45;00" both pass.
			if (Regex.Match(sValue, NeverTranslateClass.NeverTranslate(@"^[+\-\d:;]*$")).Success == false)
				return new ValidationResult(false, Resources.IDS_TimeStampRegexValidationRuleErrorText);

			return new ValidationResult(true, null);
		}
	}
}
