/*
 * Wraps a named command as an entry in a LUT list, so one menu can mix actions with LUT files. The
 * entry is never a separator or a header.
 */
using System;
using System.Windows.Input;

namespace WPFCommonFiles.LUTs
{
    public class LUTCommandSource : ILUTSource
    {
        public LUTCommandSource(string commandName, ICommand command)
        {
            if (string.IsNullOrWhiteSpace(commandName))
            {
                throw new ArgumentNullException(nameof(commandName));
            }

            DisplayName = commandName;
            Command = command ?? throw new ArgumentNullException(nameof(command));
        }

        public string DisplayName { get; }

        public ICommand Command { get; }

        public bool IsSeparator => false;

        public bool IsHeader => false;

        /// <summary>
        /// Asks the command on every read, passing null as the parameter, so the value follows
        /// CanExecute instead of a stored flag.
        /// </summary>
        public bool IsEnabled => Command.CanExecute(null);
    }
}
