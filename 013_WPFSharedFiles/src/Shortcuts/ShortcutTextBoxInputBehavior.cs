/*
 * Turns a TextBox into a key-combination recorder. Key presses are swallowed instead of typed:
 * PreviewKeyDown stages the key and modifiers, and PreviewKeyUp commits them to
 * ShortcutCombination. A bare Escape aborts instead, and Delete or Backspace alone stage an empty
 * combination that clears the shortcut. Gaining focus snapshots the combination and shows
 * AwaitingInput. Losing focus restores the prior status and, while HasError is true, restores the
 * snapshot as well.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFSharedFiles.Shortcuts
{
    // This class handles the shortcut assignment within the assignment textbox.
    public class ShortcutTextBoxInputBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty ShortcutCombinationProperty = DependencyProperty.Register(
            "ShortcutCombination", typeof(ShortcutCombination), typeof(ShortcutTextBoxInputBehavior),
            new PropertyMetadata(
                new ShortcutCombination(Key.None, ModifierKeys.None),
                (s, e) => ((ShortcutTextBoxInputBehavior)s).OnShortcutCombinationChanged((ShortcutCombination)e.NewValue)));

        /// <summary>
        /// Only read in this class, so its value comes from outside. While it is true, commits are
        /// not kept as good and focus loss reverts the combination.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty = DependencyProperty.Register(
            "HasError", typeof(bool), typeof(ShortcutTextBoxInputBehavior),
            new PropertyMetadata(false));

        public static readonly DependencyProperty ShortcutInputStatusProperty = DependencyProperty.Register(
            "ShortcutInputStatus", typeof(ShortcutInputStatus), typeof(ShortcutTextBoxInputBehavior),
            new PropertyMetadata(ShortcutInputStatus.Unassigned));

        /// <summary>
        /// Supplies the modifiers for a key event. The parameterless constructor reads
        /// KeyboardDevice.Modifiers, and the other constructor accepts any source.
        /// </summary>
        private readonly Func<KeyEventArgs, ModifierKeys> _modifierKeysProvider;

        /// <summary>
        /// Combination staged by the latest handled KeyDown and written to ShortcutCombination on
        /// the next handled KeyUp.
        /// </summary>
        private Key _tmpKey;
        private ModifierKeys _tmpModifiers;
        /// <summary>
        /// Recomputed on every handled KeyDown, so only an Escape that is the last key pressed
        /// before a KeyUp aborts.
        /// </summary>
        private bool _isAbortingAssignment;
        /// <summary>
        /// Fallback used on focus loss with an error, taken when focus is gained and after each
        /// error-free commit.
        /// </summary>
        private ShortcutCombination _lastGoodShortcutCombination;
        /// <summary>
        /// Status to fall back to. SetShortcutInputStatus updates it, but the direct AwaitingInput
        /// assignment on focus does not, which keeps AwaitingInput temporary.
        /// </summary>
        private ShortcutInputStatus _previousInputStatus;
        /// <summary>
        /// Guards against re-entry, since moving the caret raises SelectionChanged again.
        /// </summary>
        private bool _settingCaretManually;

        public ShortcutCombination ShortcutCombination
        {
            get => (ShortcutCombination)GetValue(ShortcutCombinationProperty);
            set => SetValue(ShortcutCombinationProperty, value);
        }

        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        public ShortcutInputStatus ShortcutInputStatus
        {
            get => (ShortcutInputStatus)GetValue(ShortcutInputStatusProperty);
            set => SetValue(ShortcutInputStatusProperty, value);
        }

        public ShortcutTextBoxInputBehavior()
            : this(e => e.KeyboardDevice.Modifiers)
        {
        }

        public ShortcutTextBoxInputBehavior(Func<KeyEventArgs, ModifierKeys> modifierKeysProvider)
        {
            _modifierKeysProvider = modifierKeysProvider;
        }

        protected override void OnAttached()
        {
            AssociatedObject.PreviewKeyDown += OnAttachedTextBoxPreviewKeyDown;
            AssociatedObject.PreviewKeyUp += OnAttachedTextBoxPreviewKeyUp;

            AssociatedObject.GotKeyboardFocus += OnAttachedTextBoxGotKeyboardFocus;
            AssociatedObject.LostKeyboardFocus += OnAttachedTextBoxLostKeyboardFocus;

            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
            AssociatedObject.Loaded += AssociatedObject_Loaded;

            // Drag-and-drop copies of the text are cancelled.
            DataObject.AddCopyingHandler(AssociatedObject, CopyingHandler);
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // A bound shortcut that already has a key starts out showing Assigned.
            if (AssociatedObject.DataContext is IShortcut commandShortcut && commandShortcut.Key != Key.None)
                SetShortcutInputStatus(ShortcutInputStatus.Assigned);
        }

        private void AssociatedObject_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (AssociatedObject != null && !_settingCaretManually)
            {
                _settingCaretManually = true;
                // Any selection or caret move snaps the caret back to the end of the text.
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

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= OnAttachedTextBoxPreviewKeyDown;
            AssociatedObject.PreviewKeyUp -= OnAttachedTextBoxPreviewKeyUp;

            AssociatedObject.GotKeyboardFocus -= OnAttachedTextBoxGotKeyboardFocus;
            AssociatedObject.LostKeyboardFocus -= OnAttachedTextBoxLostKeyboardFocus;
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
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
            // An empty combination means the shortcut was cleared. The focus loss that follows
            // restores Unassigned again, because both status fields were just set to it.
            if (newValue.Key == Key.None && newValue.Modifiers == ModifierKeys.None)
            {
                SetShortcutInputStatus(ShortcutInputStatus.Unassigned);
                Keyboard.ClearFocus();
                return;
            }

            if (!HasError)
            {
                SetShortcutInputStatus(ShortcutInputStatus.Assigned);
            }
        }

        private bool IsIgnoredKey(Key key)
        {
            // Tab and bare modifier keys stay unhandled, so Tab can still move focus and modifiers
            // are never recorded as keys. For Ctrl+S, Ctrl down is skipped, S down stages S with
            // Control, S up commits it, and Ctrl up is skipped.
            switch (key)
            {
                case Key.Tab:
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LWin:
                case Key.RWin:
                    return true;
                default:
                    return false;
            }
        }

        private void OnAttachedTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = ShortcutHelper.GetKey(e);
            if (IsIgnoredKey(key))
            {
                e.Handled = false;
                return;
            }

            // Marking the event handled keeps the TextBox from inserting the character.
            e.Handled = true;

            var modifiers = _modifierKeysProvider(e);

            _isAbortingAssignment = key == Key.Escape && modifiers == ModifierKeys.None;

            // Without modifiers these keys stage Key.None with no modifiers, which
            // OnShortcutCombinationChanged treats as clearing. With a modifier, such as
            // Ctrl+Delete, they are staged like any other key.
            if (key == Key.Delete || key == Key.Back)
            {
                if (modifiers == ModifierKeys.None)
                {
                    _tmpKey = Key.None;
                    _tmpModifiers = ModifierKeys.None;
                    return;
                }
            }

            _tmpKey = key;
            _tmpModifiers = modifiers;
        }

        private void OnAttachedTextBoxPreviewKeyUp(object sender, KeyEventArgs e)
        {
            var key = ShortcutHelper.GetKey(e);
            if (IsIgnoredKey(key))
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;

            // Escape commits nothing: it drops focus and restores the status held from before
            // focus.
            if (_isAbortingAssignment)
            {
                _isAbortingAssignment = false;
                Keyboard.ClearFocus();
                RevertShortcutInputStatus();
                return;
            }

            ShortcutCombination = new ShortcutCombination(_tmpKey, _tmpModifiers);

            if (!HasError)
            {
                SetLastGoodState();
            }
        }

        private void OnAttachedTextBoxGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // The status is set directly, so _previousInputStatus keeps the pre-focus value for
            // the later restore.
            SetLastGoodState();
            ShortcutInputStatus = ShortcutInputStatus.AwaitingInput;
        }

        private void OnAttachedTextBoxLostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Focus moving to an element inside the TextBox does not count as leaving it.
            if (!AssociatedObject.IsKeyboardFocusWithin)
            {
                RevertShortcutInputStatus();
                if (HasError)
                {
                    RevertToPreviousGoodState();
                }
            }
        }

        private void SetLastGoodState()
        {
            _lastGoodShortcutCombination = ShortcutCombination;
        }

        private void RevertToPreviousGoodState()
        {
            ShortcutCombination = _lastGoodShortcutCombination;
        }
    }
}
