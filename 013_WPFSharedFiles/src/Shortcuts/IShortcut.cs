/*
 * A keyboard shortcut: its combination, key, modifiers and display text.
 */
using System.Windows.Input;

namespace WPFSharedFiles.Shortcuts
{
    public interface IShortcut
    {
        ShortcutCombination ShortcutCombination { get; set; }
        Key Key { get; }
        ModifierKeys Modifiers { get; }
        string DisplayString { get; }
    }
}
