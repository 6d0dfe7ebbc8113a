/*
 * Immutable event data holding the new key and modifier combination for one shortcut command, all
 * set once in the constructor.
 */
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutChangedEventArgs : System.EventArgs
    {
        public ShortcutCommandID ID { get; }
        public Key Key { get; }
        public ModifierKeys Modifiers { get; }
        
        public ShortcutChangedEventArgs(ShortcutCommandID id, Key key, ModifierKeys modifiers)
        {
            ID = id;
            Key = key;
            Modifiers = modifiers;
        }
    }
}
