/*
 * Holds the live keyboard shortcut table and keeps it in step with the user shortcuts file.
 * Initialize must run before anything else: it takes the defaults, picks out the reserved ones,
 * merges the user file over the defaults through the merger and writes the merged table back.
 * CommitShortcuts applies edited bindings in place, raises ShortcutChanged for each real change
 * and saves. Import and export read or write other files through the same accessor, and reserved
 * entries are never written to any file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCamtasia.FileAccessor;
using WPFCommonFiles;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Shortcuts;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutRepository : IShortcutRepository
    {
        public event EventHandler<ShortcutChangedEventArgs> ShortcutChanged;
        private readonly IDefaultShortcutProvider _defaultShortcutProvider;
        private readonly IShortcutPathProvider _shortcutPathProvider;
        private readonly IFileAccessor<ShortcutsRoot> _fileAccessor;
        private readonly IBackupable _shortcutsBackup;
        private readonly IErrorLogger _errorLogger;
        private readonly IShortcutMerger _shortcutMerger;
        private readonly GetReservedShortcutsFunction _getReservedShortcutsFunction;

        /// <summary>
        /// A deferred query over the default entries. Every enumeration re-runs the filter and
        /// calls the reserved-ID function once per default entry.
        /// </summary>
        private IEnumerable<ShortcutDataEntry> _reservedShortcuts; // these can't be changed by user
        private Dictionary<ShortcutCommandID, ShortcutDataEntry> _dictionary;
        
        public ShortcutDataEntry GetShortcutDataEntryByID(ShortcutCommandID id)
        {
            // Returns the stored entry object itself, so changes made through it, as
            // CommitShortcuts makes, change the repository's table. Unknown IDs yield null.
            if (!_dictionary.ContainsKey(id)) return null;
            return _dictionary[id];
        }

        public ShortcutRepository(IDefaultShortcutProvider defaultShortcutProvider,
            IShortcutPathProvider shortcutPathProvider, IFileAccessor<ShortcutsRoot> fileAccessor,
            IBackupable shortcutsBackup, IErrorLogger errorLogger, IShortcutMerger shortcutMerger, 
            GetReservedShortcutsFunction getReservedShortcutsFunction)
        {
            _defaultShortcutProvider =
                defaultShortcutProvider ?? throw new ArgumentNullException(nameof(defaultShortcutProvider));
            _shortcutsBackup = shortcutsBackup ?? throw new ArgumentNullException(nameof(shortcutsBackup));
            _fileAccessor = fileAccessor ?? throw new ArgumentNullException(nameof(fileAccessor));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _shortcutMerger = shortcutMerger ?? throw new ArgumentNullException(nameof(shortcutMerger));
            _shortcutPathProvider =
                shortcutPathProvider ?? throw new ArgumentNullException(nameof(shortcutPathProvider));
            _getReservedShortcutsFunction =
                getReservedShortcutsFunction ?? throw new ArgumentNullException(nameof(getReservedShortcutsFunction));
        }

        public void Initialize()
        {
            Dictionary<ShortcutCommandID, ShortcutDataEntry> defaultDictionary =
                _defaultShortcutProvider.GetDefaultShortcuts();
            // Must be assigned before GenerateDictionary, which hands it to the merger to reject
            // reserved IDs and combinations in the user file.
            _reservedShortcuts = defaultDictionary.Values.Where(
                defaultShortcut => _getReservedShortcutsFunction().Contains(defaultShortcut.ID)
            );
            _dictionary = GenerateDictionary(defaultDictionary);
            
            try
            {
                // Writes the merged table back, so unknown IDs are dropped from the file and an
                // unreadable file is replaced with the defaults. Only serialization and system
                // exceptions are logged here.
                PersistUserShortcutsToDisk();
            }
            catch (ShortcutSerializationException e)
            {
                _errorLogger.LogException(e);
            }
            catch (SystemException e)
            {
                _errorLogger.LogException(e);
            }
        }

        private void HandleBadUserShortcutsFile(string errorMessage)
        {
            string path = _shortcutPathProvider.FilePath;
            _errorLogger.LogError("Unable to read user shortcuts from '" + path + "'. More info: " + errorMessage);
            // Runs before Initialize writes the merged table to the file path, so the backup is
            // attempted while the unreadable file is still in place. A failing backup is only
            // logged.
            try
            {
                _shortcutsBackup.Backup();
            }
            catch (SystemException e)
            {
                _errorLogger.LogError("Unable to backup user shortcuts from '" + path + "'. More info: " + e.Message);
            }
        }

        private Dictionary<ShortcutCommandID, ShortcutDataEntry> GenerateDictionary(
            Dictionary<ShortcutCommandID, ShortcutDataEntry> defaults)
        {
            IEnumerable<ShortcutDataEntry> loadedShortcutEntries = null;
            try
            {
                ShortcutsRoot root = _fileAccessor.Read(_shortcutPathProvider.FilePath, 
                    ShortcutDefines.ShortcutsVersion);
                loadedShortcutEntries = root.Shortcuts;
            }
            catch (FileAccessorException fileAccessorException)
            {
                HandleBadUserShortcutsFile(fileAccessorException.Message);
            }
            catch (ShortcutSerializationException serializationException)
            {
                HandleBadUserShortcutsFile(serializationException.Message);
            }
            catch (VersionException versionException)
            {
                HandleBadUserShortcutsFile(versionException.Message);
            }
            catch (SystemException systemException)
            {
                HandleBadUserShortcutsFile(systemException.Message);
            }

            // After any caught failure loadedShortcutEntries is still null, so the merger returns
            // the defaults as they are. Exceptions of other types propagate out of Initialize.
            return _shortcutMerger.ReconcileCurrentAndInputShortcuts(defaults, loadedShortcutEntries, _reservedShortcuts);
        }

        private ShortcutsRoot ShortcutsRootToPersist(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
        {
            // The Where is lazy, so Values are read when Write enumerates them; reserved commands
            // never reach a file.
            return new ShortcutsRoot
            {
                Version = ShortcutDefines.ShortcutsVersion,
                Shortcuts = shortcuts.Values.Where(shortcut => _reservedShortcuts.All(reserved => shortcut.ID != reserved.ID))
            };
        }

        private void PersistUserShortcutsToDisk()
        {
            _fileAccessor.Write(ShortcutsRootToPersist(_dictionary), _shortcutPathProvider.FilePath);
        }

        public bool IsShortcutReserved(Key key, ModifierKeys modifiers)
        {
            return ShortcutValidator.IsShortcutReserved(key, modifiers, _reservedShortcuts);
        }

        public void CommitShortcuts(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
        {
            foreach (KeyValuePair<ShortcutCommandID, ShortcutDataEntry> shortcut in shortcuts)
            {
                ShortcutDataEntry dataEntry = GetShortcutDataEntryByID(shortcut.Key);
                if (dataEntry == null) continue;
                // Only a real change updates the entry and raises ShortcutChanged with the ID and
                // new combination. Handlers run inside the loop, so entries later in the
                // dictionary are not yet updated when they fire.
                if (dataEntry.Key != shortcut.Value.Key || dataEntry.Modifiers != shortcut.Value.Modifiers)
                {
                    dataEntry.Key = shortcut.Value.Key;
                    dataEntry.Modifiers = shortcut.Value.Modifiers;

                    ShortcutChanged?.Invoke(this,
                        new ShortcutChangedEventArgs(
                            shortcut.Key, shortcut.Value.Key, shortcut.Value.Modifiers));
                }
            }

            // The table is saved even when nothing changed, and write errors are not caught here.
            PersistUserShortcutsToDisk();
        }

        public Task ExportCurrentShortcutsAsync(string fileName)
        {
            // Runs on the thread pool, and exceptions from the write surface through the returned
            // Task.
            return Task.Run(() =>
            {
                ExportShortcuts(fileName, _dictionary);
            });
        }

        public void ExportShortcuts(string fileName, Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
        {
            ShortcutsRoot toPersist = ShortcutsRootToPersist(shortcuts);
            // Each export gets a fresh random ID.
            toPersist.ID = Guid.NewGuid();
            _fileAccessor.Write(toPersist, fileName);
        }

        public Dictionary<ShortcutCommandID, ShortcutDataEntry> ImportShortcuts(
            string importedFileName, Dictionary<ShortcutCommandID, ShortcutDataEntry> currentShortcuts)
        {
            IEnumerable<ShortcutDataEntry> shortcuts =
                _fileAccessor.Read(importedFileName, ShortcutDefines.ShortcutsVersion).Shortcuts;
            // Read failures propagate to the caller. The merger edits newly built entries, so the
            // result is a separate dictionary holding every ID of currentShortcuts.
            return _shortcutMerger.ReconcileCurrentAndInputShortcuts(currentShortcuts, shortcuts, _reservedShortcuts);
        }

        public async Task ImportShortcutsToRepositoryAsync(string fileName)
        {
            Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts = new Dictionary<ShortcutCommandID, ShortcutDataEntry>();
            // Reading and merging run off the calling thread, and CommitShortcuts runs only after
            // the await. If the import throws, the await rethrows and nothing is committed.
            await Task.Run(() => shortcuts = ImportShortcuts(fileName, _dictionary));
            CommitShortcuts(shortcuts);
        }
    }
}
