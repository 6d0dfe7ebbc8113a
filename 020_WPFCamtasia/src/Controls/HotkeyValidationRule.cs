using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Controls
{
    /// <summary>
    /// Custom ValidationRule that validates a custom hotkey against all a user's preset hotkeys
    /// </summary>
    public class HotkeyValidationRule : ValidationRule
    {
        public PreferencesHotkeysViewModel HotkeysVM { get; set; }
        public Key Key { get; set; }
        public ModifierKeys ModifierKeys { get; set; }
        public string PropertyName { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // HotkeysVM must be set before this runs, or it throws. The value being validated is
            // ignored; the rule checks the Key and ModifierKeys it was built with.
            return new ValidationResult(HotkeysVM.IsHotkeyValid(Key, ModifierKeys, PropertyName), null);
        }
    }
}
