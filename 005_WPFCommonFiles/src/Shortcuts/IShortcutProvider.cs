using System;
using WPFSharedFiles.Shortcuts;

namespace WPFCommonFiles.Shortcuts;

public interface IShortcutProvider
{
    // Observer pattern watching for ViewModel changes (shortcuts being added and removed via plugin)
    event EventHandler ShortcutsChanged;
    // Datasource for Creating Context Menu control and tooltips in quick tools panel
    IShortcut GetShortcutViewModelByID(ShortcutCommandID id);

    // Initialize the Shortcut Provider at the startup of the application
    void Initialize();
}
