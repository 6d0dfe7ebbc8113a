/*
 * Forwards each call to the command history gate and exposes the given history freezer unchanged.
 * Both dependencies are required, and a null for either one makes the constructor throw
 * ArgumentNullException.
 */
using System;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Lets features freeze, restore and end the freeze of the engine's command history, and hands on
    /// the engine's history freezer.
    /// </summary>
    public class CommandHistoryAppContext : ICommandHistoryAppContext
    {
        private readonly ICommandHistoryGate _commandHistoryGate;

        public CommandHistoryAppContext(ICommandHistoryGate commandHistoryGate, IHistoryFreezer historyFreezer)
        {
            _commandHistoryGate = commandHistoryGate ?? throw new ArgumentNullException(nameof(commandHistoryGate));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
        }

        public IHistoryFreezer HistoryFreezer { get; }

        public void FreezeAndSaveGlobalCommandHistory()
        {
            _commandHistoryGate.FreezeAndSaveGlobalCmdHistory();
        }

        public void UnFreezeGlobalCommandHistory()
        {
            // Ends the freeze with the flag set to false; RestoreGlobalCommandHistory makes the
            // same gate call with true, which is the only difference between the two methods.
            _commandHistoryGate.UnFreezeAndRestoreGlobalCmdHistory(false);
        }

        public void RestoreGlobalCommandHistory()
        {
            _commandHistoryGate.UnFreezeAndRestoreGlobalCmdHistory(true);
        }
    }
}
