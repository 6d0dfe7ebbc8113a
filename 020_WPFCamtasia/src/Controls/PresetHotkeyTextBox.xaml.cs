/*
 * Lets the user record a hotkey by pressing keys while the box has focus. The preview key handler
 * filters keystrokes, and a whitelisted key plus the held modifiers becomes a new Hotkey on the
 * bound HotKey property. Before each change, the binding's validation rule is replaced by one that
 * checks the candidate against the other presets through the hotkeys view model. The resulting
 * error state decides whether focus is released. Losing focus while in error restores the value
 * from the binding source.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFResources = WPFElementsRes.Properties.Resources;

namespace WPFCamtasia.Controls
{
    /// <summary>
    /// User control for storing and customizing preset hotkeys
    /// </summary>
    public partial class PresetHotkeyTextBox : UserControl
    {
        /// <summary>
        /// Null when the data context is not a preferences view model; validation is then skipped
        /// entirely.
        /// </summary>
        private PreferencesHotkeysViewModel _HotkeysVM
        {
            get { return (DataContext as PreferencesViewModel)?.HotkeysVM; }
        }

        public PresetHotkeyTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dependency Property that stores the hotkey as a user selects preset hotkeys, and passes back the hotkey upon user acceptance
        /// </summary>
        public static readonly DependencyProperty HotKeyProperty =
            DependencyProperty.Register("HotKey",
                typeof(Hotkey),
                typeof(PresetHotkeyTextBox),
                new PropertyMetadata(OnUpdateText));

        /// <summary>
        /// This property is the hotkey object that is bound to the view model
        /// </summary>
        public Hotkey HotKey
        {
            get { return (Hotkey)GetValue(HotKeyProperty); }
            set { SetValue(HotKeyProperty, value); }
        }

        /// <summary>
        /// Every new HotKey value, whether set by this control or pushed from the binding source,
        /// refreshes the display.
        /// </summary>
        private static void OnUpdateText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sidecarHotKeyTextBox = (PresetHotkeyTextBox)d;

            sidecarHotKeyTextBox.UpdateText();
        }

        /// <summary>
        /// When the hotkey set is changed, set the display to the new hotkey if it is valid
        /// </summary>
        private void UpdateText()
        {
            // A key of Key.None shows the add-hotkey prompt in the message block; any other key
            // clears that prompt.
            HotKeyDisplayTextBlock.Text = HotkeyHelper.KeystrokeToString(HotKey.Key, HotKey.Modifiers);
            AddKeyMessageBlock.Text = HotKey.Key == Key.None ? WPFResources.IDS_HotkeyAdd : string.Empty;
        }

        private ValidationRule CreateValidationRule(Key key, ModifierKeys modifiers, string propertyName)
        {
            return new HotkeyValidationRule
            {
                HotkeysVM = _HotkeysVM,
                Key = key,
                ModifierKeys = modifiers,
                PropertyName = propertyName
            };
        }

        /// <summary>
        /// A preview handler, so keystrokes are intercepted before the text box treats them as
        /// input.
        /// </summary>
        private void OnHotkeyTextBoxPreviewKey(object sender, KeyEventArgs e)
        {
            Key key = HotkeyHelper.GetKey(e);
            // A modifier alone is ignored, because modifiers count only alongside a main key. Tab
            // is left unhandled so focus can still move.
            if (HotkeyHelper.IsModifierKey(key) || key == Key.Tab)
            {
                return;
            }

            if (key == Key.Delete || key == Key.Back)
            {
                DeleteHotkey();
                e.Handled = true;
                return;
            }
            // Escape abandons editing: focus is cleared and the text is redrawn from the current
            // HotKey, replacing the prompt shown on focus.
            if (key == Key.Escape)
            {
                Keyboard.ClearFocus();
                UpdateText();
                e.Handled = true;
                return;
            }

            // Keys outside the whitelist are swallowed without changing the hotkey.
            if (!HotkeyHelper.KeyWhiteList.Contains(key))
            {
                e.Handled = true;
                return;
            }

            // The modifiers held during the keypress form the hotkey; for example, Ctrl+Shift held
            // while pressing K gives Ctrl+Shift+K.
            SetHotkey(key, e.KeyboardDevice.Modifiers);
            e.Handled = true;
        }

        private void DeleteHotkey()
        {
            // Key.None with no modifiers is how an empty hotkey is represented.
            SetHotkey(Key.None, ModifierKeys.None);
            DeleteHotkeyButton.Visibility = Visibility.Collapsed;
        }

        private void DeleteHotkeyButton_OnClick(object sender, RoutedEventArgs e)
        {
            DeleteHotkey();
            e.Handled = true;
        }

        private void SetHotkey(Key key, ModifierKeys modifiers)
        {
            // Validation runs before assignment and against the candidate, so the error state read
            // below describes the new combination.
            Validate(key, modifiers);


            // A new Hotkey is created only when the combination differs. Focus is released only
            // when there is no validation error, so the user can keep trying after a collision.
            // Pressing the current combination again just releases focus if it is valid.
            if (HotKey.Key != key || HotKey.Modifiers != modifiers)
            {
                HotKey = new Hotkey(key, modifiers);

                UpdateText();
                if (!Validation.GetHasError(this))
                {
                    Keyboard.ClearFocus();
                }
            }
            else if (HotKey.Key == key && HotKey.Modifiers == modifiers && !Validation.GetHasError(this))
            {
                Keyboard.ClearFocus();
            }
        }

        private void Validate(Key key, ModifierKeys modifiers)
        {
            if (_HotkeysVM == null)
            {
                return;
            }

            Binding binding = BindingOperations.GetBinding(this, HotKeyProperty);
            if (binding != null)
            {
                var propertyPath = GetBindingExpression(HotKeyProperty)?.ParentBinding?.Path?.Path;
                if (propertyPath == null)
                {
                    return;
                }

                // Only the last segment of the binding path is passed on; for example, a path
                // A.B.C gives C.
                var path = propertyPath.Split('.');
                ValidationRule newValidationRule = CreateValidationRule(key, modifiers, path[path.Length - 1]);

                // The old rule carried the previous candidate key, so it is replaced rather than
                // appended to.
                binding.ValidationRules.Clear();
                binding.ValidationRules.Add(newValidationRule);

                // Runs the rule without pushing anything to the source, which sets or clears the
                // error that SetHotkey reads next.
                GetBindingExpression(HotKeyProperty).ValidateWithoutUpdate();
            }
        }

        private void HotkeyTextBox_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus hides the current combination and shows the press-a-key prompt and the delete
            // button until focus is lost.
            HotKeyDisplayTextBlock.Text = string.Empty;
            AddKeyMessageBlock.Text = WPFResources.IDS_HotkeyPressAKeyText;
            DeleteHotkeyButton.Visibility = Visibility.Visible;
        }

        private void HotkeyTextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            BindingExpression expression = GetBindingExpression(HotKeyProperty);
            if (expression != null)
            {
                // A valid value is just redisplayed. An invalid one is discarded by pulling the
                // source value back into HotKey, whose callback redraws the text, and the
                // collision message is hidden.
                if (!expression.HasValidationError)
                {
                    UpdateText();
                }
                else
                {
                    expression.UpdateTarget();
                    if (_HotkeysVM != null)
                    {
                        _HotkeysVM.ShowCollisionError = false; 
                    }
                }
            }

            // The button stays visible while it is under the mouse with the left button pressed,
            // so a click on it, which takes focus from the text box, can still complete.
            if (!DeleteHotkeyButton.IsMouseOver || Mouse.LeftButton == MouseButtonState.Released)
            {
                DeleteHotkeyButton.Visibility = Visibility.Collapsed;
            }
        }

        private void DeleteHotkeyButton_OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Hides the button after such a click unless focus has returned to the text box.
            if (!HotkeyTextBox.IsFocused)
            {
                DeleteHotkeyButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
