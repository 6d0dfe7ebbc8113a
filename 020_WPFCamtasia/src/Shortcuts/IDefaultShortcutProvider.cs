/*
 * Gives the default shortcuts in three forms: WPF input bindings, a dictionary keyed by command
 * ID, and one entry looked up by ID.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public interface IDefaultShortcutProvider
    {
        InputBindingCollection GetDefaultInputBindings();
        Dictionary<ShortcutCommandID, ShortcutDataEntry> GetDefaultShortcuts();
        ShortcutDataEntry GetDefaultShortcutDataEntryByID(ShortcutCommandID id);
    }
}
