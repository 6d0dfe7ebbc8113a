using System;
using System.Media;

namespace WPFCommonViewModel.Command
{
    /// <summary>
    /// A command for keyboard shortcuts: it stays enabled so that the key always reaches it, runs
    /// the delegate when the predicate allows and beeps when it does not, so the user hears that
    /// the shortcut can't be used now.
    /// </summary>
    public class AudibleRelayCommand : RelayCommand
    {
        public AudibleRelayCommand(Action execute, Func<bool> canExecute)
            : base(() => ExecuteOrBeep(execute, canExecute))
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }

        private static void ExecuteOrBeep(Action execute, Func<bool> canExecute)
        {
            if (canExecute == null || canExecute())
            {
                execute();
            }
            else
            {
                SystemSounds.Beep.Play();
            }
        }
    }
}
