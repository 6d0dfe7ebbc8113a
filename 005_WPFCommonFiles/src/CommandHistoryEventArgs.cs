using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about a Command History Event
    /// </summary>
    public class CommandHistoryEventArgs : EventArgs
    {
        /// <summary>
        /// Undo and redo availability after the command history changes, for enabling the edit
        /// commands.
        /// </summary>
        public bool CanRedo { get; set; }
        public bool CanUndo { get; set; }
    }
}
