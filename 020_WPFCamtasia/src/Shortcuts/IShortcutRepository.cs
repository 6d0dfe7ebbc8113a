/*
 * Holds the live shortcut set. It looks up entries by command ID, tests reserved key and modifier
 * pairs, commits a replacement dictionary, and imports or exports shortcut files. Subscribers
 * learn of changes through ShortcutChanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public interface IShortcutRepository
    {
        /// <summary>
        /// Loads the two cache files, if they exist, calls SaveCache() and then deletes the temp cache file.
        /// </summary>
        void Initialize();

        /// <summary>
        /// The args type carries the change details to subscribers.
        /// </summary>
        event EventHandler<ShortcutChangedEventArgs> ShortcutChanged;

        ShortcutDataEntry GetShortcutDataEntryByID(ShortcutCommandID id);

        bool IsShortcutReserved(Key key, ModifierKeys modifiers);

        void CommitShortcuts(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts);

        Task ExportCurrentShortcutsAsync(string fileName);
        void ExportShortcuts(string fileName, Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts);

        /// <summary>
        /// Unlike the broker's version, this import takes only a file name, with no conflict
        /// resolver or progress, and returns a plain Task, not a bool.
        /// </summary>
        Task ImportShortcutsToRepositoryAsync(string fileName);
        /// <summary>
        /// Takes the current dictionary with the file and returns a dictionary, the same shape as
        /// the broker's ImportShortcuts.
        /// </summary>
        Dictionary<ShortcutCommandID, ShortcutDataEntry> ImportShortcuts(string importedFileName,
            Dictionary<ShortcutCommandID, ShortcutDataEntry> currentShortcuts);
    }
}
