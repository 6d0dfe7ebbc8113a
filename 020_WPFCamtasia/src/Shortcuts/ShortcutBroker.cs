/*
 * Puts user dialogs and import routing in front of a shortcut repository. Most members pass calls
 * straight through to the repository. The import paths add validation, confirmation and result
 * dialogs. ImportShortcutsFromFileAsync hands the path to a delegate when one is registered.
 * Otherwise it asks for confirmation, imports into the repository, records an analytics event and
 * reports the outcome. ImportShortcuts checks a file against a caller's current set and returns
 * the repository's result, or null after showing an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Shortcuts;
using WPFCommonFiles.WindowWrappers;
using WPFElementsRes.Properties;
using SharedManagedTypes.Zip;

namespace  WPFCamtasia.Shortcuts
{
    public class ShortcutBroker : IShortcutBroker
    {
        readonly IShortcutRepository _shortcutRepository;
        readonly IReusableDialogWrapper _reusableDialogWrapper;
        readonly IWindowOwnerResolverProvider _windowOwnerResolverProvider;
        readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

        /// <summary>
        /// While non-null, this delegate takes over every call to ImportShortcutsFromFileAsync.
        /// RegisterImportFunc sets it and UnRegisterImportFunc clears it.
        /// </summary>
        ImportShortcutsFromFileFunc _importShortcutsFunc;


        public ShortcutBroker(IShortcutRepository shortcutRepository, IReusableDialogWrapper reusableDialogWrapper, IWindowOwnerResolverProvider windowOwnerResolverProvider,
                              IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            _shortcutRepository = shortcutRepository ?? throw new ArgumentNullException(nameof(shortcutRepository));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _windowOwnerResolverProvider = windowOwnerResolverProvider ?? throw new ArgumentNullException(nameof(windowOwnerResolverProvider));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
        }

        public bool IsShortcutReserved(Key key, ModifierKeys modifiers)
        {
            return _shortcutRepository.IsShortcutReserved(key, modifiers);
        }

        [ExcludeFromCodeCoverage]
        public void CommitShortcuts(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
        {
            _shortcutRepository.CommitShortcuts(shortcuts);
        }

        public Task ExportCurrentShortcutsAsync(string fileName)
        {
            return _shortcutRepository.ExportCurrentShortcutsAsync(fileName);
        }

        public void ExportShortcuts(string fileName, Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
        {
            _shortcutRepository.ExportShortcuts(fileName, shortcuts);
        }

        public async Task ImportShortcutsFromFileAsync(string shortcutFilePath)
        {
            // The delegate is called synchronously. No prompt, analytics or dialog follows, and
            // the method returns without awaiting anything.
            if (_importShortcutsFunc != null)
            {
                _importShortcutsFunc(shortcutFilePath);
                return;
            }
            // Nothing is imported unless the user accepts this warning, that is, unless ShowModal
            // returns true.
            if (!_reusableDialogWrapper.ShowModal(Resources.IDS_Import_Shortcuts, Resources.IDS_Import_Shortcuts_Prompt, Resources.IDS_Continue, Resources.IDS_Cancel_No_Accelerator, MessageBoxContentImage.Warning))
            {
                return;
            }
            try
            {
                // The bool result is not checked. If the resolver declines, the analytics event
                // and the success dialog still follow.
                await ImportShortcutsToRepositoryAsync(shortcutFilePath, new AlwaysReplaceImportConflictResolver(), new SilentProgress());
                _importedAnalyticsEventTracker.ImportedShortcut();
            }
            catch
            {
                // An exception from the import or from the analytics call shows the error dialog
                // and skips the success dialog.
                ShowImportError(shortcutFilePath);
                return;
            }
            ShowImportSuccess(shortcutFilePath);
        }

        public void RegisterImportFunc(ImportShortcutsFromFileFunc importFunc)
        {
            // Replaces any earlier delegate, so only one is active at a time.
            _importShortcutsFunc = importFunc;
        }

        public void UnRegisterImportFunc()
        {
            _importShortcutsFunc = null;
        }

        /// <summary>
        /// Each failure path shows the error dialog and returns null. On success, the caller gets
        /// the repository's dictionary after the success dialog closes.
        /// </summary>
        public Dictionary<ShortcutCommandID, ShortcutDataEntry> ImportShortcuts(string importedFileName, Dictionary<ShortcutCommandID, ShortcutDataEntry> currentShortcuts)
        {
            if (string.IsNullOrEmpty(importedFileName))
            {
                ShowImportError(importedFileName);
                return null;
            }
            // Compared in lower case, so "Keys.CAMSHORTCUTS" passes, while "keys.xml" shows the
            // error without reaching the repository.
            if  (!string.Equals(Path.GetExtension(importedFileName).ToLower(), ".camshortcuts"))
            {
                ShowImportError(importedFileName);
                return null;
            }
            Dictionary<ShortcutCommandID, ShortcutDataEntry> cleanedShortcuts;
            try
            {
                // Exceptions of any type from the repository become the error dialog and a null
                // result.
                cleanedShortcuts = _shortcutRepository.ImportShortcuts(importedFileName, currentShortcuts);
            }
            catch
            {
                ShowImportError(importedFileName);
                return null;
            }
            ShowImportSuccess(importedFileName);
            return cleanedShortcuts;
        }

        /// <summary>
        /// Returns false without touching the repository when the resolver declines. Otherwise it
        /// reports progress once, as 1, only after the repository import finishes.
        /// </summary>
        public async Task<bool> ImportShortcutsToRepositoryAsync(string shortcutFilePath, IImportConflictResolver importConflictResolver, IProgress<double> progress)
        {
            // The main window resolver is passed as the owner for the conflict prompt.
            if (!importConflictResolver.PromptForReplacingContent(Resources.IDS_Import_Shortcuts_Conflict_Prompt, _windowOwnerResolverProvider.GetMainWindowResolver()))
            {
                return false;
            }
            await _shortcutRepository.ImportShortcutsToRepositoryAsync(shortcutFilePath);
            progress.Report(1);
            return true;
        }

        void ShowImportError(string fileName)
        {
            // The error text embeds the path exactly as given, which may be null or empty here.
            // The success text shows only the file name.
            var message = string.Format(Resources.IDS_Import_Shortcuts_Error, fileName);
            _reusableDialogWrapper.ShowModal(Resources.IDS_Import_Shortcuts, message, MessageBoxContentImage.Stop);
        }

        void ShowImportSuccess(string fileName)
        {
            // Removes the directories, so "exports/keys.camshortcuts" is shown as
            // "keys.camshortcuts".
            var name = Path.GetFileName(fileName);
            var message = string.Format(Resources.IDS_Shortcuts_Import_Success, name);
            _reusableDialogWrapper.ShowModal(Resources.IDS_Import_Shortcuts, message, Resources.IDS_OK, MessageBoxContentImage.Success);
        }
    }
}
