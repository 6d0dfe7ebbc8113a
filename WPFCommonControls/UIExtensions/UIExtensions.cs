using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCommonControls.UIExtensions
{
    /// <summary>
    /// Attached properties that give a text box a placeholder text and a clear button.
    /// </summary>
    public static class UIExtensions
    {
        /// <summary>
        /// Text shown in the text box while it is empty.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty = DependencyProperty.RegisterAttached(
            "PlaceholderText",
            typeof(string),
            typeof(UIExtensions),
            new PropertyMetadata(null, OnDecorationChanged));

        /// <summary>
        /// Shows a clear button at the right end of the text box while it holds text.
        /// </summary>
        public static readonly DependencyProperty IsClearButtonVisibleProperty = DependencyProperty.RegisterAttached(
            "IsClearButtonVisible",
            typeof(bool),
            typeof(UIExtensions),
            new PropertyMetadata(false, OnDecorationChanged));

        /// <summary>
        /// Run by the clear button instead of emptying the text box itself.
        /// </summary>
        public static readonly DependencyProperty ClearClickCommandProperty = DependencyProperty.RegisterAttached(
            "ClearClickCommand",
            typeof(ICommand),
            typeof(UIExtensions),
            new PropertyMetadata(null));

        /// <summary>
        /// When true the clear button takes keyboard focus away from the text box; otherwise the
        /// text box keeps it.
        /// </summary>
        public static readonly DependencyProperty LoseKeyboardFocusOnClearClickProperty = DependencyProperty.RegisterAttached(
            "LoseKeyboardFocusOnClearClick",
            typeof(bool),
            typeof(UIExtensions),
            new PropertyMetadata(false));

        public static string GetPlaceholderText(DependencyObject element) => (string)element.GetValue(PlaceholderTextProperty);

        public static void SetPlaceholderText(DependencyObject element, string value) => element.SetValue(PlaceholderTextProperty, value);

        public static bool GetIsClearButtonVisible(DependencyObject element) => (bool)element.GetValue(IsClearButtonVisibleProperty);

        public static void SetIsClearButtonVisible(DependencyObject element, bool value) => element.SetValue(IsClearButtonVisibleProperty, value);

        public static ICommand GetClearClickCommand(DependencyObject element) => (ICommand)element.GetValue(ClearClickCommandProperty);

        public static void SetClearClickCommand(DependencyObject element, ICommand value) => element.SetValue(ClearClickCommandProperty, value);

        public static bool GetLoseKeyboardFocusOnClearClick(DependencyObject element) => (bool)element.GetValue(LoseKeyboardFocusOnClearClickProperty);

        public static void SetLoseKeyboardFocusOnClearClick(DependencyObject element, bool value) => element.SetValue(LoseKeyboardFocusOnClearClickProperty, value);

        /// <summary>
        /// Runs the clear command (or empties the text box when there is none) and then moves
        /// keyboard focus as <see cref="LoseKeyboardFocusOnClearClickProperty"/> says.
        /// </summary>
        internal static void OnClearClick(TextBox textBox)
        {
            ICommand command = GetClearClickCommand(textBox);
            if (command != null)
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
            else
            {
                textBox.Clear();
            }

            if (GetLoseKeyboardFocusOnClearClick(textBox))
            {
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                Keyboard.ClearFocus();
            }
            else
            {
                textBox.Focus();
            }
        }

        private static void OnDecorationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                TextBoxDecorationAdorner.Attach(textBox);
            }
        }
    }
}
