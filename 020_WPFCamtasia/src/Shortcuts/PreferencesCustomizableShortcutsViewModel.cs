/*
 * Backs the preferences page for customizable keyboard shortcuts. It builds categorized shortcut
 * view models from a provider and validates each edited keystroke. It moves shortcut sets between
 * those view models and the broker for commit, import, export and restore-defaults. The
 * constructor registers ImportShortcutsFromFile with the broker so the broker can call back into
 * this instance to apply an imported file, and Dispose unregisters it. Validation results surface
 * through HasNotifier, ErrorMessage, NotifierKeyString and NotifierCommandName for the view to
 * show. Import, export and commit all flatten Categories into dictionaries keyed by command ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class PreferencesCustomizableShortcutsViewModel : ViewModelBase, IDisposable
    {
        private readonly IShortcutBroker _shortcutBroker;
        private readonly IDefaultShortcutProvider _defaultShortcutProvider;
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;
        /// <summary>
        /// Notifier state is written only by ValidateShortcut; NotifierCommandName is set only when
        /// a conflicting command is found.
        /// </summary>
        private bool _hasNotifier;
        private string _notifierKeyString;
        private string _notifierCommandName;
        private string _errorMessage;
        private ICommand _restoreDefaultShortcutCommand;
        private ICommand _importShortcutsCommand;
        private ICommand _exportShortcutsCommand;

        /// <summary>
        /// Built once in the constructor; every lookup below walks all categories and their
        /// shortcuts.
        /// </summary>
        public IEnumerable<IShortcutCategory> Categories { get; }
        public bool HasNotifier
        {
            get => _hasNotifier;
            set => SetProperty(ref _hasNotifier, value);
        }
        public string NotifierKeyString
        {
            get => _notifierKeyString;
            set => SetProperty(ref _notifierKeyString, value);
        }
        public string NotifierCommandName
        {
            get => _notifierCommandName;
            set => SetProperty(ref _notifierCommandName, value);
        }
        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public ICommand RestoreDefaultShortcutCommand => _restoreDefaultShortcutCommand ?? (_restoreDefaultShortcutCommand = new RelayCommand(RestoreDefaultShortcut));
        public ICommand ImportShortcutsCommand => _importShortcutsCommand ?? (_importShortcutsCommand = new RelayCommand(ImportShortcuts));
        public ICommand ExportShortcutsCommand => _exportShortcutsCommand ?? (_exportShortcutsCommand = new RelayCommand(ExportShortcuts));

        public PreferencesCustomizableShortcutsViewModel(
            IShortcutProvider shortcutProvider, 
            IShortcutBroker shortcutBroker, 
            IDefaultShortcutProvider defaultShortcutProvider, 
            ISaveFileDialogWrapper saveFileDialogWrapper, 
            IReusableDialogWrapper reusableDialogWrapper, 
            IOpenFileDialogWrapper openFileDialogueWrapper, 
            IExportedAnalyticsEventTracker exportedAnalyticsEventTracker)
        {
            _shortcutBroker = shortcutBroker ?? throw new ArgumentNullException(nameof(shortcutBroker));
            _defaultShortcutProvider = defaultShortcutProvider ?? throw new ArgumentNullException(nameof(defaultShortcutProvider));
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _openFileDialogWrapper = openFileDialogueWrapper ?? throw new ArgumentNullException(nameof(openFileDialogueWrapper));
            _exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));
            // Gives the broker a callback that loads a shortcuts file into these view models;
            // Dispose removes it again.
            _shortcutBroker.RegisterImportFunc(ImportShortcutsFromFile);
            if (shortcutProvider == null)
            {
                throw new ArgumentNullException(nameof(shortcutProvider));
            }
            // use ValidateShortcut as the ValidationCallback
            Categories = ShortcutFactory.CreateShortcutsInCategories(shortcutProvider, ValidateShortcut);
        }

        /// <summary>
        /// Builds the dialog filter "description ( *.camshortcuts ) | *.camshortcuts", where the
        /// part after the bar limits which files are listed.
        /// </summary>
        private static string CreateShortcutsFilter()
            => $@"{string.Format(Resources.IDS_Camtasia_Shortcuts_Files, "Camtasia")} ( *{".camshortcuts"} ) | *{".camshortcuts"}";

        
        /// <summary>
        /// Validation callback handed to every shortcut editor: false rejects the keystroke, true
        /// accepts it, and the notifier fields are updated either way. Checks run in order. An
        /// empty combination (Key.None with no modifiers) is always accepted and clears the
        /// notifier. Invalid keystrokes are rejected next, then deny-listed, canvas-reserved or
        /// broker-reserved ones. Anything else is accepted, and if another command already owns it,
        /// that command loses it.
        /// </summary>
        private bool ValidateShortcut(Key key, ModifierKeys modifier, ShortcutCommandID currentCommmandID)
        {
            if (key == Key.None && modifier == ModifierKeys.None)
            {
                HasNotifier = false;
                return true;
            }
            else if (ShortcutValidator.IsInvalid(key, modifier))
            {
                ErrorMessage = Resources.IDS_Preferences_Hotkeys_Error_Not_Valid;
                HasNotifier = true;
                NotifierKeyString = ShortcutHelper.KeystrokeToString(key, modifier);
                return false;
            }
            else if (ShortcutValidator.IsDenyListed(key, modifier) || ShortcutValidator.IsCanvasReserved(key, modifier) || _shortcutBroker.IsShortcutReserved(key, modifier))
            {
                ErrorMessage = Resources.IDS_Preferences_Hotkeys_Error_Reserved;
                HasNotifier = true;
                NotifierKeyString = ShortcutHelper.KeystrokeToString(key, modifier);
                return false;
            }
            // The search skips currentCommmandID, so re-entering a command's own keystroke is not
            // reported as a conflict. Example: Ctrl+S belongs to command A and the user gives
            // Ctrl+S to B; A is cleared to None, the notifier names A, and the method still
            // returns true.
            var conflictShortcut = ConflictingShortcutOf(key, modifier, currentCommmandID);
            if (conflictShortcut != null)
            {
                // clear conflict shortcut immediately, since we don't want another UI round trip
                conflictShortcut.ShortcutCombination = new ShortcutCombination(Key.None, ModifierKeys.None);
                ErrorMessage = Resources.IDS_Preferences_Hotkeys_CollisionOverwriteNotification;
                HasNotifier = true;
                NotifierKeyString = ShortcutHelper.KeystrokeToString(key, modifier);
                NotifierCommandName = ShortcutStrings.GetCommandString(conflictShortcut.ID);
            }
            else
            {
                HasNotifier = false;
            }

            // Returning true after a conflict lets the edited shortcut take the keystroke the
            // other command just lost.
            return true;
        }
        
        /// <summary>
        /// Returns the first shortcut in any category with the same key and modifiers but a
        /// different ID, or null. Cast throws if a category holds a shortcut of another type,
        /// whereas DoActionForEachShortcutInCategories skips such shortcuts.
        /// </summary>
        private CustomizableShortcutViewModel ConflictingShortcutOf(Key key, ModifierKeys modifier, ShortcutCommandID currentCommmandID)
        {
            return Categories.SelectMany(c => c.Shortcuts)
                .Cast<CustomizableShortcutViewModel>()
                .Where(s => s.Key == key && s.Modifiers == modifier && s.ID != currentCommmandID)
                .FirstOrDefault();
        }

        /// <summary>
        /// Only shortcuts marked Revertable are sent to the broker.
        /// </summary>
        public void CommitShortcuts()
        {
            var shortcuts = CurrentRevertableShortcuts();
            _shortcutBroker.CommitShortcuts(shortcuts);
        }

        /// <summary>
        /// Resets each shortcut to its default combination without validation, so no conflict
        /// clearing or notifier updates happen. Commands that have no default keep their current
        /// keys.
        /// </summary>
        private void RestoreDefaultShortcut()
        {
            DoActionForEachShortcutInCategories(shortcutVM => 
            {
                var defaultKeys = GetDefaultShortcutCombination(shortcutVM.ID);
                if (defaultKeys != null)
                {
                    shortcutVM.SetShortcutCombinationWithoutValidation(defaultKeys);
                }
            });
            
        }
        
        /// <summary>
        /// Applies imported entries by ID without validation. View models whose ID is absent from
        /// the dictionary keep their keys, and entries with no matching view model are ignored.
        /// </summary>
        private void UpdateShortcuts(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
        {
            DoActionForEachShortcutInCategories(shortcutVM =>
            {
                if (shortcuts.ContainsKey(shortcutVM.ID))
                {
                    var dataEntry = shortcuts[shortcutVM.ID];
                    shortcutVM.SetShortcutCombinationWithoutValidation(new ShortcutCombination(dataEntry.Key, dataEntry.Modifiers));
                }
            });
        }

        private void ImportShortcutsFromFile(string shortcutsFilePath)
        {
            // The broker receives the current UI shortcuts along with the path; a null result
            // leaves every shortcut unchanged.
            var availableShortcuts = _shortcutBroker.ImportShortcuts(shortcutsFilePath, CurrentUIShortcuts());
            if (availableShortcuts != null)
            {
                UpdateShortcuts(availableShortcuts);
            }
        }

        private void ImportShortcuts()
        {
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Title = Resources.IDS_Import_Shortcuts;
            _openFileDialogWrapper.Filter = CreateShortcutsFilter();
            _openFileDialogWrapper.Multiselect = false;
            var result = _openFileDialogWrapper.ShowDialog();

            // A cancelled dialog returns without touching any shortcut.
            if (!result)
            {
                return;
            }
            ImportShortcutsFromFile(_openFileDialogWrapper.FileName);
        }

        private Dictionary<ShortcutCommandID, ShortcutDataEntry> CurrentUIShortcuts()
        {
            // Snapshot of every shortcut's current keys, keyed by command ID; ToDictionary throws
            // ArgumentException if two view models share an ID.
            return Categories.SelectMany(c => c.Shortcuts).Cast<CustomizableShortcutViewModel>().Select(s => new ShortcutDataEntry { ID=s.ID, Key=s.Key, Modifiers=s.Modifiers }).ToDictionary(k=>k.ID);
        }

        private Dictionary<ShortcutCommandID, ShortcutDataEntry> CurrentRevertableShortcuts()
        {
            // Same snapshot limited to Revertable shortcuts; only CommitShortcuts uses it.
            return Categories.SelectMany(c => c.Shortcuts).Cast<CustomizableShortcutViewModel>().Where(csvm => csvm.Revertable).Select(s => new ShortcutDataEntry { ID = s.ID, Key = s.Key, Modifiers = s.Modifiers }).ToDictionary(k => k.ID);
        }

        private void ExportShortcuts()
        {
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = Resources.IDS_Export_Shortcuts;
            _saveFileDialogWrapper.Filter = CreateShortcutsFilter();
            // Suggests the default export name with the .camshortcuts extension.
            _saveFileDialogWrapper.FileName = Resources.IDS_Export_Shortcuts_Default_Name + ".camshortcuts";
            var result = _saveFileDialogWrapper.ShowDialog();

            if (result)
            {
                try
                {
                    _shortcutBroker.ExportShortcuts(_saveFileDialogWrapper.FileName, CurrentUIShortcuts());
                    // The analytics event is recorded only after ExportShortcuts returns without
                    // throwing.
                    _exportedAnalyticsEventTracker.ExportedShortcuts();
                }
                catch
                {
                    // Any exception from the export is caught and shown as a warning dialog naming
                    // the chosen file.
                    var errorMessage = string.Format(Resources.IDS_Export_Shortcuts_Error, _saveFileDialogWrapper.FileName);
                    _reusableDialogWrapper.ShowModal(Resources.IDS_Export_Shortcuts, errorMessage, MessageBoxContentImage.Warning);
                }
            }
        }

        private ShortcutCombination GetDefaultShortcutCombination(ShortcutCommandID id)
        {
            var defaultEntry = _defaultShortcutProvider.GetDefaultShortcutDataEntryByID(id);
            if (defaultEntry != null)
            {
                return new ShortcutCombination(defaultEntry.Key, defaultEntry.Modifiers);
            }
            // Null means the provider has no default entry for this ID, and RestoreDefaultShortcut
            // then leaves that shortcut unchanged.
            return null;
        }

        private void DoActionForEachShortcutInCategories(Action<CustomizableShortcutViewModel> shortcutVMAction)
        {
            foreach (var category in Categories)
            {
                foreach (IShortcut shortcutvm in category.Shortcuts)
                {
                    // The type test skips shortcuts that are not CustomizableShortcutViewModel
                    // instead of throwing.
                    if (shortcutvm is CustomizableShortcutViewModel shortcut)
                    {
                        shortcutVMAction(shortcut);
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work: it unregisters the import callback from the
        /// broker.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _shortcutBroker.UnRegisterImportFunc();
            }
        }
    }

}
