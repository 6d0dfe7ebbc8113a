// Stands in for Prism.Commands.CompositeCommand of the Prism.Core package.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// Runs every registered command. It can execute only while at least one command is
    /// registered and every registered command can execute.
    /// </summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _registeredCommands = new List<ICommand>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public event EventHandler CanExecuteChanged;

        public void RegisterCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            if (command == this)
            {
                throw new ArgumentException("A composite command cannot be registered with itself.");
            }

            lock (_registeredCommands)
            {
                if (_registeredCommands.Contains(command))
                {
                    throw new InvalidOperationException("The command is already registered.");
                }

                _registeredCommands.Add(command);
            }

            command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        /// <summary>
        /// Prism can skip inactive IActiveAware commands when built with monitorCommandActivity.
        /// This stub has no such option and no UnregisterCommand, so every registered command
        /// always counts here.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            var commands = Snapshot();
            return commands.Length > 0 && commands.All(command => command.CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            foreach (var command in Snapshot())
            {
                command.Execute(parameter);
            }
        }

        private ICommand[] Snapshot()
        {
            lock (_registeredCommands)
            {
                return _registeredCommands.ToArray();
            }
        }

        private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }

        private void OnCanExecuteChanged()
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
    }
}
