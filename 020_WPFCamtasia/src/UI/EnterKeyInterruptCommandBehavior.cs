using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Runs a command on Enter instead of letting child controls insert a newline; Ctrl+Enter
    /// passes through.
    /// </summary>
    public class EnterKeyInterruptCommandBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty CommandToExecuteProperty =
            DependencyProperty.Register(
                nameof(CommandToExecute), typeof(ICommand), typeof(EnterKeyInterruptCommandBehavior));

        protected override void OnAttached()
        {
            //add a tunneled event handler so that we are able to intercept enter in child controls
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                //assume they new there wasn't going to be a newline
                return;
            }

            // CommandToExecute must be bound; a null command throws here on Enter.
            if (e.Key == Key.Enter && CommandToExecute.CanExecute(null))
            {
                CommandToExecute.Execute(null);
                // Marking it handled stops the tunneled key from reaching the child control, so no
                // newline is inserted.
                e.Handled = true;
            }
        }

        public ICommand CommandToExecute
        {
            get { return (ICommand)GetValue(CommandToExecuteProperty); }
            set { SetValue(CommandToExecuteProperty, value); }
        }
    }
}
