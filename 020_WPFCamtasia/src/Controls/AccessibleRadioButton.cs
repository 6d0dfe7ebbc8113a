/*
 * A RadioButton that checks itself when keyboard focus arrives from another radio button in its
 * group. When focus enters by Tab onto an unchecked button, focus is sent on to the group's
 * checked button. Key and modifier state come from IKeyboard, which is a KeyboardWrapper unless
 * one is passed to the internal constructor. When the button becomes checked while it holds
 * keyboard focus, its own automation peer raises a selection event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonFiles.Wrappers;

namespace WPFCamtasia.Controls
{
    /// <summary>
    /// A override of RadioButton that changes the selection when moving focus using the arrow keys.
    /// </summary>
    /// <remarks>
    /// This class exists because WPF does not currently handle arrow key navigation for mutually-exclusive controls.
    /// Instead, Microsoft sponsored UI session 604, which recommends subclassing RadioButton as such.
    /// </remarks>
    public class AccessibleRadioButton : RadioButton
    {
        /// <summary>
        /// Source of Control and Tab key state for the focus logic; it is set once at construction.
        /// </summary>
        readonly IKeyboard _keyboard;

        public AccessibleRadioButton()
            : this(new KeyboardWrapper())
        {
        }

        internal AccessibleRadioButton(IKeyboard keyboard)
        {
            _keyboard = keyboard;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AccessibleRadioButtonAutomationPeer(this);
        }

        protected override void OnChecked(System.Windows.RoutedEventArgs e)
        {
            base.OnChecked(e);

            // A check made while keyboard focus is elsewhere, such as from code or a binding,
            // raises no automation event.
            if (!IsKeyboardFocusWithin)
            {
                return;
            }

            // FromElement returns a peer only if one has already been created, so with no peer the
            // event is skipped.
            var radioButtonAutomationPeer = UIElementAutomationPeer.FromElement(this) as AccessibleRadioButtonAutomationPeer;
            radioButtonAutomationPeer?.RaiseSelected();
        }

        bool IsControlKeyDown()
        {
            return (_keyboard.GetModifiers & ModifierKeys.Control) == ModifierKeys.Control;
        }

        bool IsTabKeyDown()
        {
            return _keyboard.IsKeyDown(Key.Tab);
        }

        [SuppressMessage("Microsoft.Design", "CA1502:AvoidExcessiveComplexity", Justification = "Prior logic combination retained for now")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Prior logic combination retained for now")]
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // With Control held, focus moves without changing the selection and without the Tab
            // redirect.
            var isControlKeyDown = IsControlKeyDown();
            if (isControlKeyDown)
            {
                return;
            }

            var radioButton = e.OldFocus as RadioButton;

            // SetCurrentValue is used here because it changes IsChecked without replacing a
            // binding or local value set on it.
            if ((radioButton != null) && IsInSameGroup(radioButton))
            {
                // arrow key pressed
                SetCurrentValue(IsCheckedProperty, true);
                return;
            }

            var isTabKeyDown = IsTabKeyDown();

            // Tabbing onto an unchecked button forwards focus to the checked one in the group. If
            // none is checked, focus stays here.
            if (isTabKeyDown)
            {
                if (!IsChecked.GetValueOrDefault(false))
                {
                    var selectedRadioButton = GetCheckedRadioButtonInSameGroup();
                    selectedRadioButton?.Focus();
                }
            }
        }

        bool IsInSameGroup(RadioButton radioButton)
        {
            // A match needs both the same logical parent and an equal GroupName, so two buttons
            // with a null GroupName under one parent match. Buttons under different parents never
            // match.
            return radioButton.Parent == Parent && radioButton.GroupName == GroupName;
        }

        RadioButton GetCheckedRadioButtonInSameGroup()
        {
            var parent = Parent;
            if (parent == null)
            {
                return null;
            }

            // Only the parent's direct logical children are searched. The first checked button of
            // the group is returned, or null if none is checked.
            return System.Windows.LogicalTreeHelper.GetChildren(parent)
                   .OfType<RadioButton>()
                   .FirstOrDefault(radioButton => IsInSameGroup(radioButton) && radioButton.IsChecked.GetValueOrDefault(false));
        }

        sealed class AccessibleRadioButtonAutomationPeer : RadioButtonAutomationPeer
        {
            internal AccessibleRadioButtonAutomationPeer(RadioButton owner)
                : base(owner)
            {
            }

            internal void RaiseSelected()
            {
                RaiseAutomationEvent(AutomationEvents.SelectionItemPatternOnElementSelected);
            }
        }
    }
}
