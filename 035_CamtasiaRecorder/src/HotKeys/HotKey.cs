/*
 * Holds one hotkey binding: a shortcut combination, the command it runs and a name, all settable
 * after construction.
 */
using System.Windows.Input;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.HotKeys
{
    public class HotKey
    {
        public HotKey(ShortcutCombination shortcut, ICommand command, string name)
        {
            Shortcut = shortcut;
            Command = command;
            Name = name;
        }

        public ShortcutCombination Shortcut { get; set; }
        public ICommand Command { get; set; }
        public string Name { get; set; }
    }
}
