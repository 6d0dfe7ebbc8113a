/*
 * Backs the rename, delete, export and import actions for whichever theme the shared picker view
 * model has selected. Each ICommand routes to a private method that reads SelectedItem.Theme when
 * it runs. That method opens a modal or file dialog through an injected wrapper, then calls the
 * theme provider, exporter or importer. The menu header strings embed the selected theme's name
 * and are re-announced whenever the picker raises SelectedThemeHasChanged. Export and import are
 * async void handlers that catch every exception and report it in an error dialog rather than
 * letting it propagate.
 */
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using WPFCommonControls.ValidationRules;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ValidationRules;
using WPFCommonFiles.WindowWrappers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using Theming.Model;
using Theming.PickerControl;

namespace Theming.ThemeActions
{
    public class ThemeModifyActionsViewModel : ViewModelBase
    {
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
        private readonly IThemeExporter _themeExporter;
        private readonly IThemeImporter _themeImporter;
        private readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly IImportConflictResolverFactory _importConflictResolverFactory;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

        /// <summary>
        /// Maximum name length handed to the rename dialog; the value 24 is enforced there and not
        /// checked again after the dialog returns.
        /// </summary>
        private const int _maxThemeNameLength = 24;

        public ThemeModifyActionsViewModel(IThemeProvider themeProvider,
                                           IReusableDialogWrapper reusableDialogWrapper,
                                           IThemeManagerOwner themeManagerOwner,
                                           IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel,
                                           IThemeExporter themeExporter,
                                           IThemeImporter themeImporter,
                                           IExportedAnalyticsEventTracker exportedAnalyticsEventTracker,
                                           ISaveFileDialogWrapper saveFileDialogWrapper,
                                           IOpenFileDialogWrapper openFileDialogWrapper,
                                           IImportConflictResolverFactory importConflictResolverFactory,
                                           IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            // Every dependency is null-checked up front, so a missing one throws
            // ArgumentNullException naming the parameter instead of failing later inside a
            // command.
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _themeExporter = themeExporter ?? throw new ArgumentNullException(nameof(themeExporter));
            _themeImporter = themeImporter ?? throw new ArgumentNullException(nameof(themeImporter));
            _exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _importConflictResolverFactory = importConflictResolverFactory ?? throw new ArgumentNullException(nameof(importConflictResolverFactory));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
            

            // Header strings are computed properties, so without this subscription bound menus
            // would keep showing the previously selected theme's name.
            _themeManagerThemePickerViewModel.SelectedThemeHasChanged += _themeManagerThemePickerViewModel_SelectedThemeHasChanged;

            RenameThemeCommand = new RelayCommand(RenameTheme);
            // Only delete gets a can-execute predicate; no predicate is supplied for rename,
            // export or import.
            DeleteThemeCommand = new RelayCommand(DeleteTheme, CanDeleteTheme);
            ExportThemeCommand = new RelayCommand(ExportTheme);
            ImportThemeCommand = new RelayCommand(ImportTheme);
        }

        public ICommand RenameThemeCommand { get; }
        public ICommand DeleteThemeCommand { get; }
        public ICommand ImportThemeCommand { get; }
        public ICommand ExportThemeCommand { get; }

        /// <summary>
        /// Each header formats a resource pattern with the selected theme's name, so SelectedItem
        /// and its Theme must be non-null whenever a binding reads them.
        /// </summary>
        public string RenameThemeHeader => string.Format(Resources.IDS_Menu_Rename_Theme, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);

        public string DeleteThemeHeader => string.Format(Resources.IDS_Menu_Delete_Theme, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);

        public string ExportThemeHeader => string.Format(Resources.IDS_Menu_Export_Theme, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);

        private void RenameTheme()
        {
            // The rules are built before the dialog opens so the collision list reflects the
            // current set of themes minus the one being renamed.
            var nameValidationRules = GetRenameThemeNameValidationRules();
            var currentThemeName = _themeManagerThemePickerViewModel.SelectedItem.Theme.Name;
            // The dialog is owned by the theme manager window, pre-filled with the current name
            // and limited to _maxThemeNameLength characters; its return value is the entered name.
            var newThemeName = _reusableDialogWrapper.ShowModal(_themeManagerOwner.Window, Resources.IDS_Rename_Theme,
                                                                NeverTranslateClass.NeverTranslate("t-RenameThemeDialog"), Resources.IDS_Theme_Name_Colon, nameValidationRules, _maxThemeNameLength, currentThemeName);

            // A null or empty result, or an unchanged name, leaves everything untouched; for
            // example, renaming "Blue" to "Blue" skips the provider update.
            if (!string.IsNullOrEmpty(newThemeName) && currentThemeName != newThemeName)
            {
                // The name is written straight onto the shared theme object, and the provider is
                // then told to process all changed themes.
                _themeManagerThemePickerViewModel.SelectedItem.Theme.Name = newThemeName;
                _themeProvider.UpdateAllChangedThemes();
            }
        }

        private IEnumerable<ValidationRule> GetRenameThemeNameValidationRules()
        {
            // Reference comparison drops the selected theme, so keeping its own name is not a
            // collision; Where and Select are deferred and rerun each time the rule enumerates
            // CollisionNames.
            var themeNames = _themeProvider.GetAll().Where(theme => theme != _themeManagerThemePickerViewModel.SelectedItem.Theme).Select(theme => theme.Name);
            var collisionValidationRule = new CollisionValidationRule { CollisionNames = themeNames, ErrorMessage = Resources.IDS_Validation_Colliding_Name_Error_Message };
            var containsValidFileSystemCharactersValidationRule = new ContainsValidFilenameCharsValidationRule { ErrorMessage = new ErrorMessageContainer { ErrorMessage = Resources.IDS_Validation_Invalid_Characters } };

            return new List<ValidationRule>
            {
                collisionValidationRule,
                containsValidFileSystemCharactersValidationRule
            };
        }
        
        private bool CanDeleteTheme()
        {
            // ToList materialises GetAll so it can be counted; deletion is allowed only while at
            // least two themes exist, so 2 themes gives true and 1 gives false, keeping the last
            // theme from being removed.
            return _themeProvider.GetAll().ToList().Count > 1;
        }
        
        private void DeleteTheme()
        {
            var message = string.Format(Resources.IDS_Delete_Theme_Confirmation_Message,
                                        _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);
            // The boolean result gates removal; the two button labels come from the delete and
            // cancel resources.
            var shouldProceed = _reusableDialogWrapper.ShowModal(_themeManagerOwner.Window, Resources.IDS_Delete_Theme,
                                                                 NeverTranslateClass.NeverTranslate("t-ConfirmDeleteThemeDialog"), Resources.IDS_Delete, Resources.IDS_Cancel, message);

            if (shouldProceed)
            {
                // Removal goes through the provider with the selected theme instance; this method
                // does not change the picker's selection itself.
                _themeProvider.RemoveTheme(_themeManagerThemePickerViewModel.SelectedItem.Theme);

            }
        }

        /// <summary>
        /// Raises notifications for all three headers so menus rebuild their text from the newly
        /// selected theme; the event arguments are not inspected.
        /// </summary>
        private void _themeManagerThemePickerViewModel_SelectedThemeHasChanged(object sender, SelectedThemeEventArgs e)
        {
            OnPropertyChanged(nameof(RenameThemeHeader));
            OnPropertyChanged(nameof(DeleteThemeHeader));
            OnPropertyChanged(nameof(ExportThemeHeader));
        }

        private async void ExportTheme()
        {
            // CreateFileDialog is called before any property is set, so title, filter and file
            // name apply to a newly created dialog each time.
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = Resources.IDS_Export_Theme;
            _saveFileDialogWrapper.Filter = GetThemeZipFileFilter();
            // The selected theme's name is proposed as the file name; after a confirmed dialog,
            // FileName holds the chosen path that is used below.
            _saveFileDialogWrapper.FileName = _themeManagerThemePickerViewModel.SelectedItem.Theme.Name;

            var dialogResult = _saveFileDialogWrapper.ShowDialog();
            if (dialogResult)
            {
                try
                {
                    // A copy of the theme goes to the exporter in a one-item list rather than the
                    // instance the picker holds, and analytics are recorded only if the export
                    // completes without throwing.
                    await _themeExporter.ExportAsync(new List<ITheme> { _themeManagerThemePickerViewModel.SelectedItem.Theme.Copy() }, _saveFileDialogWrapper.FileName);
                    _exportedAnalyticsEventTracker.ExportedTheme();
                }
                catch
                {
                    // Any exception shows an error dialog naming the theme; the name is read again
                    // after the await, so it reflects the selection at the moment of failure.
                    _reusableDialogWrapper.ShowModal("Camtasia Editor", string.Format(Resources.IDS_Export_Theme_Failed, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name),MessageBoxContentImage.Error);
                }
            }
        }

        private async void ImportTheme()
        {
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Filter = GetThemeZipFileFilter();
            // Only one file can be picked, which matches the single path passed to the importer.
            _openFileDialogWrapper.Multiselect = false;
            _openFileDialogWrapper.Title = Resources.IDS_Import_Theme;

            var userSelectedFile = _openFileDialogWrapper.ShowDialog();
            if (userSelectedFile)
            {
                // Exceptions from the import are caught here, since the method is async void and
                // they would otherwise escape to the caller's synchronization context.
                try
                {
                    // A new conflict resolver is created from the factory for every import.
                    await _themeImporter.ImportThemeFileAsync(_openFileDialogWrapper.FileName, _importConflictResolverFactory.Create(false, false));
                }
                catch
                {
                    // The error message names the selected file path rather than a theme, since
                    // the import produced no theme to name.
                    _reusableDialogWrapper.ShowModal("Camtasia Editor", string.Format(Resources.IDS_Import_Failed, _openFileDialogWrapper.FileName), MessageBoxContentImage.Error);
                }
            }
        }

        /// <summary>
        /// Export and import both call this, so the two dialogs show the same filter, built from a
        /// resource pattern filled with a fixed label and extension.
        /// </summary>
        private string GetThemeZipFileFilter()
        {
            return string.Format(Resources.IDS_Camtasia_Theme_Files_Filter, "Camtasia", "*.camtheme");
        }
    }
}
