using System;
using System.Windows.Input;

namespace WPFCommonViewModel.Command
{
    /// <summary>
    /// A command over an <see cref="Action{T}"/> of the command parameter, enabled while the optional
    /// predicate returns true for it. Its enabled state is read again when
    /// <see cref="RaiseCanExecuteChanged"/> is called.
    /// </summary>
    public class ActionCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public ActionCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public ActionCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(RelayCommand<T>.ToParameter(parameter));

        public void Execute(object parameter)
        {
            T value = RelayCommand<T>.ToParameter(parameter);
            if (_canExecute == null || _canExecute(value))
            {
                _execute(value);
            }
        }

        /// <summary>
        /// Tells the bound controls to read <see cref="CanExecute"/> again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
