using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class CaptionStyleApplicatorBehavior : Behavior<RichTextBox>
    {
        /// <summary>
        /// Set while UpdatePropertyStates writes the bool properties, so their change callbacks
        /// know the value came from the selection and must not toggle the text back.
        /// </summary>
        bool _syncInProgress;

        /// <summary>
        /// Both commands are created lazily on first access and then reused.
        /// </summary>
        ICommand _toggleBoldWithUpdate;
        ICommand _toggleItalicWithUpdate;

        // we have separate styling dependency properties
        // because there is no "TextSelection" dependency property.
        public static readonly DependencyProperty TextSelectionBoldProperty =
            DependencyProperty.Register("TextSelectionBold", typeof(bool),
                typeof(CaptionStyleApplicatorBehavior),
                new PropertyMetadata(false, OnTextSelectionBoldChanged));

        public static readonly DependencyProperty TextSelectionItalicizeProperty =
            DependencyProperty.Register("TextSelectionItalicize", typeof(bool),
                typeof(CaptionStyleApplicatorBehavior),
                new PropertyMetadata(false, OnTextSelectionItalicizeChanged));

        public static readonly DependencyProperty CaptionIsSelectedProperty =
            DependencyProperty.Register("CaptionIsSelected", typeof(bool), typeof(CaptionStyleApplicatorBehavior),
                new PropertyMetadata(false));

        protected override void OnAttached()
        {
            _syncInProgress = false;
            AssociatedObject.SelectionChanged += richTextBox_SelectionChanged;
            AssociatedObject.TextChanged += richTextBox_TextChanged;

            // These bindings route the shortcuts through the toggle commands. The TextChanged that
            // follows a toggle then updates the bool properties.
            AssociatedObject.InputBindings.Add(new InputBinding(ToggleBoldWithUpdate, new KeyGesture(Key.B, ModifierKeys.Control)));
            AssociatedObject.InputBindings.Add(new InputBinding(ToggleItalicWithUpdate, new KeyGesture(Key.I, ModifierKeys.Control)));

            // Disable commands not supported
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.U, ModifierKeys.Control)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.OemPlus, ModifierKeys.Control)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.OemPlus, ModifierKeys.Control | ModifierKeys.Shift)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.OemComma, ModifierKeys.Control | ModifierKeys.Shift)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.OemPeriod, ModifierKeys.Control | ModifierKeys.Shift)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.OemOpenBrackets, ModifierKeys.Control | ModifierKeys.Shift)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.OemCloseBrackets, ModifierKeys.Control | ModifierKeys.Shift)));
            AssociatedObject.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift)));
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= richTextBox_SelectionChanged;
            AssociatedObject.TextChanged -= richTextBox_TextChanged;
        }

        void richTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Prevent selection from losing the last consistent styling before being changed
            UpdatePropertyStates();
        }

        void richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UpdatePropertyStates();
        }

        /// <summary>
        /// Always executable. The toggle targets AssociatedObject directly, whatever the command's
        /// own target would be.
        /// </summary>
        public ICommand ToggleBoldWithUpdate => _toggleBoldWithUpdate ??= new RelayCommand(() =>
        {
            EditingCommands.ToggleBold.Execute(null, AssociatedObject);
        }, () => true);

        public ICommand ToggleItalicWithUpdate => _toggleItalicWithUpdate ??= new RelayCommand(() =>
        {
            EditingCommands.ToggleItalic.Execute(null, AssociatedObject);
        }, () => true);

        void UpdatePropertyStates()
        {
            // Guards against re-entry while the flag is set.
            if (_syncInProgress) return;

            // For a selection with mixed formatting, GetPropertyValue returns
            // DependencyProperty.UnsetValue, which equals neither Bold nor Italic, so the property
            // reads false.
            object weightProperty = AssociatedObject.Selection.GetPropertyValue(TextElement.FontWeightProperty);
            object styleProperty = AssociatedObject.Selection.GetPropertyValue(TextElement.FontStyleProperty);

            _syncInProgress = true;
            // These assignments may fire the change callbacks. Because the flag is set, those
            // callbacks return without toggling.
            TextSelectionBold = weightProperty.Equals(FontWeights.Bold);
            TextSelectionItalicize = styleProperty.Equals(FontStyles.Italic);
            _syncInProgress = false;
        }

        public bool TextSelectionBold
        {
            get => (bool)GetValue(TextSelectionBoldProperty);
            set => SetValue(TextSelectionBoldProperty, value);
        }

        static void OnTextSelectionBoldChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CaptionStyleApplicatorBehavior)?.OnTextSelectionBoldChanged();
        }

        /// <summary>
        /// If CaptionIsSelected is false, the property still changes but the text is left as is.
        /// The two can then differ until the next selection or text change re-reads the state.
        /// </summary>
        public void OnTextSelectionBoldChanged()
        {
            // We don't care about the new value, we only need to check it against the selected text.
            if (!_syncInProgress && CaptionIsSelected)
            {
                // Toggle the bold state of the selected text.
                EditingCommands.ToggleBold.Execute(null, AssociatedObject);
            }
        }

        public bool TextSelectionItalicize
        {
            get => (bool)GetValue(TextSelectionItalicizeProperty);
            set => SetValue(TextSelectionItalicizeProperty, value);
        }

        static void OnTextSelectionItalicizeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CaptionStyleApplicatorBehavior)?.OnTextSelectionItalicizeChanged();
        }

        public void OnTextSelectionItalicizeChanged()
        {
            // We don't care about the new value, we only need to check it against the selected text.
            if (!_syncInProgress && CaptionIsSelected)
            {
                // Toggle the Italic state of the selected text.
                EditingCommands.ToggleItalic.Execute(null, AssociatedObject);
            }
        }

        /// <summary>
        /// Defaults to false, so bound bold or italic changes leave the text alone until a caption
        /// is marked as selected.
        /// </summary>
        public bool CaptionIsSelected
        {
            get => (bool)GetValue(CaptionIsSelectedProperty);
            set => SetValue(CaptionIsSelectedProperty, value);
        }
    }
}
