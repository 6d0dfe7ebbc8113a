// Stands in for Prism.Commands.DelegateCommandBase of the Prism.Core package.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// Common part of the delegate commands: raises CanExecuteChanged on the thread that created
    /// the command and re-raises it when an observed property changes.
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;
        private readonly List<PropertyObserver> _observers = new List<PropertyObserver>();

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null)
            {
                return;
            }

            if (_synchronizationContext != null && _synchronizationContext != SynchronizationContext.Current)
            {
                _synchronizationContext.Post(_ => handler(this, EventArgs.Empty), null);
            }
            else
            {
                handler(this, EventArgs.Empty);
            }
        }

        void ICommand.Execute(object parameter)
        {
            Execute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter);
        }

        protected abstract void Execute(object parameter);

        protected abstract bool CanExecute(object parameter);

        protected void ObservesPropertyInternal<T>(Expression<Func<T>> propertyExpression)
        {
            _observers.Add(new PropertyObserver(propertyExpression.Body, RaiseCanExecuteChanged));
        }
    }
}
