using System;
using System.ComponentModel;
using System.Windows.Input;

namespace WPFCommonViewModel.Command
{
    /// <summary>
    /// A command that runs a delegate with the command parameter, enabled while the optional
    /// predicate returns true for that parameter.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        private EventHandler _canExecuteChanged;

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <summary>
        /// Raised by <see cref="RaiseCanExecuteChanged"/>, and whenever WPF asks commands to requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                _canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(ToParameter(parameter));

        public void Execute(object parameter)
        {
            T value = ToParameter(parameter);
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
            _canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The parameter as a <typeparamref name="T"/>: null gives the default, and a XAML string
        /// such as "1.5" or an enum name is converted.
        /// </summary>
        internal static T ToParameter(object parameter)
        {
            switch (parameter)
            {
                case T value:
                    return value;
                case null:
                    return default;
                default:
                    return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, parameter);
            }
        }
    }
}
