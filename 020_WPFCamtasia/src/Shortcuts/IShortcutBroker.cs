/*
 * Front for shortcut files and state. It exports either a given dictionary or the current set,
 * merges an imported file with a current dictionary, and imports into the repository with conflict
 * resolution and progress. It also checks reserved key combinations and commits a full dictionary.
 * File imports can go through a callback that is registered and later unregistered.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    /// <summary>
    /// Shape of the import callback passed to RegisterImportFunc; it gets only the shortcut file
    /// path.
    /// </summary>
    public delegate void ImportShortcutsFromFileFunc(string shortcutFilePath);

    public interface IShortcutBroker
    {
        void ExportShortcuts(string fileName, Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts);
        Task ExportCurrentShortcutsAsync(string fileName);

        Dictionary<ShortcutCommandID, ShortcutDataEntry> ImportShortcuts(string importedFileName,
            Dictionary<ShortcutCommandID, ShortcutDataEntry> currentShortcuts);

        Task<bool> ImportShortcutsToRepositoryAsync(string shortcutFilePath, IImportConflictResolver importConflictResolver, IProgress<double> progress);
        Task ImportShortcutsFromFileAsync(string shortcutFilePath);

        void RegisterImportFunc(ImportShortcutsFromFileFunc importFunc);
        /// <summary>
        /// Takes no argument, so it can't pick among several registered callbacks.
        /// </summary>
        void UnRegisterImportFunc();

        bool IsShortcutReserved(Key key, ModifierKeys modifiers);
        void CommitShortcuts(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts);
    }
}
