using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// A command running a task; Execution tells whether the last run is still going, and the
    /// command cannot run again until it ends.
    /// </summary>
    public sealed class AsyncCommand : ICommand
    {
        private readonly Func<Task> _execute;

        public AsyncCommand(Func<Task> execute)
        {
            _execute = execute;
        }

        public TaskExecution Execution { get; private set; } = new TaskExecution(null);

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => !Execution.IsRunning;

        public void Execute(object parameter)
        {
            Execution = new TaskExecution(_execute());
        }

        public sealed class TaskExecution
        {
            public TaskExecution(Task task)
            {
                Task = task;
            }

            public Task Task { get; }

            public bool IsRunning => Task != null && !Task.IsCompleted;
        }
    }
}
