/*
 * Turns a TextBox into a shortcut recorder. Each key down records a pending key and modifiers, and
 * the next key up commits them to the bindable ShortcutCombination. Escape pressed alone aborts
 * the edit, and Delete or Backspace pressed alone clears the shortcut. Gaining focus snapshots the
 * last good combination and shows AwaitingInput. Losing focus restores the earlier status and, if
 * HasError is true, the snapshot. HasError is only read here and never set by this class, and the
 * caret is held at the end of the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutTextBoxInputBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// The default of Key.None with ModifierKeys.None is the value the change callback treats
        /// as cleared. The callback passes every new value to OnShortcutCombinationChanged.
        /// </summary>
        public static readonly DependencyProperty ShortcutCombinationProperty =
            DependencyProperty.Register(
                nameof(ShortcutCombination),
                typeof(ShortcutCombination),
                typeof(ShortcutTextBoxInputBehavior),
                new PropertyMetadata(
                    new ShortcutCombination(Key.None, ModifierKeys.None),
                    (s, e) =>
                        ((ShortcutTextBoxInputBehavior) s).OnShortcutCombinationChanged((ShortcutCombination) e.NewValue)
                )
            );

        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register(
                nameof(HasError),
                typeof(bool),
                typeof(ShortcutTextBoxInputBehavior),
                new PropertyMetadata(false));

        public static readonly DependencyProperty ShortcutInputStatusProperty =
            DependencyProperty.Register(
                nameof(ShortcutInputStatus),
                typeof(ShortcutInputStatus),
                typeof(ShortcutTextBoxInputBehavior),
                new PropertyMetadata(ShortcutInputStatus.Unassigned));

        /// <summary>
        /// The parameterless constructor reads modifiers from the event's keyboard device.
        /// </summary>
        private readonly Func<KeyEventArgs, ModifierKeys> _modifierKeysProvider;

        /// <summary>
        /// Pending key from the latest key down, committed on key up.
        /// </summary>
        private Key _tmpKey = Key.None;

        private ModifierKeys _tmpModifiers = ModifierKeys.None;

        /// <summary>
        /// True only after Escape is pressed with no modifiers, and consumed by the next key up.
        /// </summary>
        private bool _isAbortingAssignment;

        /// <summary>
        /// Fallback restored when focus leaves while HasError is true.
        /// </summary>
        private ShortcutCombination _lastGoodShortcutCombination;

        /// <summary>
        /// SetShortcutInputStatus updates this together with the property. Focus gain sets only the
        /// property, so a revert returns to the status from before editing began.
        /// </summary>
        private ShortcutInputStatus _previousInputStatus;

        /// <summary>
        /// Moving the caret raises SelectionChanged again, and this flag stops that re-entrant call
        /// from recursing.
        /// </summary>
        private bool _settingCaretManually;

        public ShortcutCombination ShortcutCombination
        {
            get => (ShortcutCombination) GetValue(ShortcutCombinationProperty);
            set => SetValue(ShortcutCombinationProperty, value);
        }

        public bool HasError
        {
            get => (bool) GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        public ShortcutInputStatus ShortcutInputStatus
        {
            get => (ShortcutInputStatus) GetValue(ShortcutInputStatusProperty);
            set => SetValue(ShortcutInputStatusProperty, value);
        }

        public ShortcutTextBoxInputBehavior() : this(e => e.KeyboardDevice.Modifiers, () => Keyboard.FocusedElement)
        {
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public ShortcutTextBoxInputBehavior(
            Func<KeyEventArgs, ModifierKeys> modifierKeysProvider,
            // ReSharper disable once UnusedParameter.Local
            Func<IInputElement> getFocusedElement)
        {
            _modifierKeysProvider = modifierKeysProvider;
        }

        /// <inheritdoc />
        protected override void OnAttached()
        {
            AssociatedObject.PreviewKeyDown += OnAttachedTextBoxPreviewKeyDown;
            AssociatedObject.PreviewKeyUp += OnAttachedTextBoxPreviewKeyUp;
            AssociatedObject.GotKeyboardFocus += OnAttachedTextBoxGotKeyboardFocus;
            AssociatedObject.LostKeyboardFocus += OnAttachedTextBoxLostKeyboardFocus;
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
            // Cancels drag-and-drop copies of the text, while ordinary copies pass through.
            DataObject.AddCopyingHandler(AssociatedObject, CopyingHandler);
            //If assigned set the status to assigned so we don't need to wait for a preview key down to change it
            if (AssociatedObject.DataContext is CustomizableShortcutViewModel shortcutVM && shortcutVM.Key != Key.None)
            {
                SetShortcutInputStatus(ShortcutInputStatus.Assigned);
            }
        }

        private void AssociatedObject_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (AssociatedObject != null && !_settingCaretManually)
            {
                _settingCaretManually = true;
                // Keeps the caret at the end, so no partial selection survives.
                AssociatedObject.CaretIndex = AssociatedObject.Text.Length;
                e.Handled = true;
                _settingCaretManually = false;
            }
        }

        private void CopyingHandler(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }

        /// <inheritdoc />
        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= OnAttachedTextBoxPreviewKeyDown;
            AssociatedObject.PreviewKeyUp -= OnAttachedTextBoxPreviewKeyUp;
            AssociatedObject.GotKeyboardFocus -= OnAttachedTextBoxGotKeyboardFocus;
            AssociatedObject.LostKeyboardFocus -= OnAttachedTextBoxLostKeyboardFocus;
        }

        private void SetShortcutInputStatus(ShortcutInputStatus shortcutInputStatus)
        {
            ShortcutInputStatus = shortcutInputStatus;
            _previousInputStatus = shortcutInputStatus;
        }

        private void RevertShortcutInputStatus()
        {
            ShortcutInputStatus = _previousInputStatus;
            _previousInputStatus = ShortcutInputStatus;
        }

        private void OnShortcutCombinationChanged(ShortcutCombination newValue)
        {
            //Cleared
            if (newValue.Key == Key.None && newValue.Modifiers == ModifierKeys.None)
            {
                SetShortcutInputStatus(ShortcutInputStatus.Unassigned);
                Keyboard.ClearFocus();
            }
            else if (!HasError)
            {
                // There is no error so we have a valid combination
                SetShortcutInputStatus(ShortcutInputStatus.Assigned);
            }
        }

        private void OnAttachedTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marked handled so the key is never typed into the box as text.
            e.Handled = true;

            var modifierKeys = _modifierKeysProvider(e);

            // Escape with any modifier is recorded as an ordinary combination.
            _isAbortingAssignment = e.Key == Key.Escape && modifierKeys == ModifierKeys.None;

            // A modifier prevents clearing, so Ctrl+Backspace is recorded as a shortcut.
            var isShortcutClear = (e.Key == Key.Delete || e.Key == Key.Back) && modifierKeys == ModifierKeys.None;

            if (isShortcutClear)
            {
                _tmpKey = Key.None;
                _tmpModifiers = ModifierKeys.None;
            }
            else
            {
                _tmpKey = ShortcutHelper.GetKey(e);
                _tmpModifiers = modifierKeys;
            }
        }

        private void OnAttachedTextBoxPreviewKeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;

            // Stop this keyboard shortcut and restore any previous assignment
            if (_isAbortingAssignment)
            {
                _isAbortingAssignment = false;
                Keyboard.ClearFocus();
                RevertShortcutInputStatus();
                return;
            }

            // Pressing Ctrl and then S, then releasing either key, commits S with Control.
            // Releasing the other key commits the same values again, because no new key down
            // replaced them.
            ShortcutCombination = new ShortcutCombination(_tmpKey, _tmpModifiers);

            // Only a combination that leaves HasError false becomes the fallback.
            if (!this.HasError)
            {
                SetLastGoodState();
            }
        }

        private void OnAttachedTextBoxGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            SetLastGoodState();
            // Sets the property alone, so a later revert goes back to the status from before focus
            // arrived.
            ShortcutInputStatus = ShortcutInputStatus.AwaitingInput;
        }

        private void OnAttachedTextBoxLostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Focus moving to an element inside the box is ignored.
            if (!AssociatedObject.IsKeyboardFocusWithin)
            {
                RevertShortcutInputStatus();

                if (HasError)
                {
                    // Replaces the erroneous combination with the one saved on focus gain or on
                    // the last good key up.
                    RevertToPreviousGoodState();
                }
            }
        }

        private void SetLastGoodState() => _lastGoodShortcutCombination = ShortcutCombination;

        private void RevertToPreviousGoodState() => ShortcutCombination = _lastGoodShortcutCombination;
    }
}
