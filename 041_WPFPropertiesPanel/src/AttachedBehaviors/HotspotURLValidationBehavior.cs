/*
 * Checks a TextBox's text as a hotspot URL: the rule this behavior creates fails with a resource
 * message for null text or for text that EffectHelper.HasHotspotProtocol rejects. Each time the
 * box gains focus, its binding is pushed to the source, so the binding checks the current text
 * again.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonFiles.Helpers;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    public class HotspotURLValidationBehavior : BaseValidationRuleTextBoxBehavior
    {
        #region Attachment Logics

        protected override void OnAttached()
        {
            AssociatedObject.GotFocus += OnGotFocus;
            base.OnAttached();
        }

        #endregion

        #region Event Handling

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            AssociatedObject.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        #endregion

        protected override ValidationRule CreateValidationRule()
        {
            return new HotspotURLValidationRule();
        }

        private class HotspotURLValidationRule : ValidationRule
        {
            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                if (value == null)
                    return new ValidationResult(false, Resources.IDS_URLValidationRuleText);

                // Only the trimmed text is checked, so leading or trailing spaces alone do not
                // cause a failure.
                if (!EffectHelper.HasHotspotProtocol(((string)value).Trim()))
                    return new ValidationResult(false, Resources.IDS_URLValidationRuleText);

                return new ValidationResult(true, null);
            }
        }
    }
}
