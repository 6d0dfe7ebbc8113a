/*
 * Reconciles the current shortcut dictionary with incoming and reserved entries and returns a
 * dictionary.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public interface IShortcutMerger
    {
        Dictionary<ShortcutCommandID, ShortcutDataEntry> ReconcileCurrentAndInputShortcuts(
            Dictionary<ShortcutCommandID, ShortcutDataEntry> current,
            IEnumerable<ShortcutDataEntry> input,
            IEnumerable<ShortcutDataEntry> reserved);
    }

    /// <summary>
    /// Validation callback: a bool for a key, modifier and command ID.
    /// </summary>
    public delegate bool ValidationCallback(Key key, ModifierKeys modifier, ShortcutCommandID currentCommmandID);
}
