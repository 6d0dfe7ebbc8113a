/*
 * Runs CommandToExecute when Enter is pressed on the associated element without Shift. The key is
 * consumed only when the command can execute.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class EnterKeyInterruptCommandBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty CommandToExecuteProperty = DependencyProperty.Register
            (nameof(CommandToExecute),
            typeof(ICommand),
            typeof(EnterKeyInterruptCommandBehavior),
            new PropertyMetadata(null));

        protected override void OnAttached()
        {
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With either Shift key held, Enter passes through untouched, so Shift+Enter keeps the
            // element's normal behaviour, such as inserting a line break.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                return;
            }
            // If CanExecute is false, Enter is left unhandled and reaches the element as usual.
            if (e.Key == Key.Return && CommandToExecute.CanExecute(null))
            {
                CommandToExecute.Execute(null);
                // Marking the preview event handled stops the element itself from processing this
                // Enter press.
                e.Handled = true;
            }
        }

        public ICommand CommandToExecute
        {
            get => (ICommand)GetValue(CommandToExecuteProperty);
            set => SetValue(CommandToExecuteProperty, value);
        }
    }
}
