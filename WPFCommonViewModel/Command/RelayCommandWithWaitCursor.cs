using System;
using System.Windows.Input;

namespace WPFCommonViewModel.Command
{
    /// <summary>
    /// A <see cref="RelayCommand"/> that shows the wait cursor while its delegate runs.
    /// </summary>
    public class RelayCommandWithWaitCursor : RelayCommand
    {
        public RelayCommandWithWaitCursor(Action execute, Func<bool> canExecute)
            : base(() => OverrideCursor.OverrideCursorForAction(Cursors.Wait, execute), canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }
    }
}
