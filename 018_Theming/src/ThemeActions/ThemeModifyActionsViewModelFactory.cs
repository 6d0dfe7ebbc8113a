/*
 * Holds the shared services the theme manager's action view models need and builds a new view
 * model on each call: one for creating a theme and one for the other modify actions. Every
 * dependency is checked for null once here, so the view models it builds always get non-null
 * services. Each call returns a fresh instance rather than a cached one. Both view models get the
 * provider, owner, name dialog and picker. Only the create view model gets the theme factory and
 * project tracker. Only the modify view model gets the exporter, importer, file dialogs, conflict
 * resolver factory and the export and import trackers.
 */
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles.Dialogs;
using Theming.Model;
using Theming.PickerControl;
using WPFCommonFiles.Interfaces;
using System;

namespace Theming.ThemeActions
{
    public class ThemeModifyActionsViewModelFactory : IThemeModifyActionsViewModelFactory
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
        private readonly IThemeFactory _themeFactory;
        private readonly IImportConflictResolverFactory _importConflictResolverFactory;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

        /// <summary>
        /// The parameter order here differs from the field order and from the order each view
        /// model's constructor expects. When adding a service, keep the positional calls below in
        /// step.
        /// </summary>
        public ThemeModifyActionsViewModelFactory(IThemeProvider themeProvider, 
            IReusableDialogWrapper reusableDialogWrapper, 
            IThemeManagerOwner themeManagerOwner,
            IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel,
            IThemeExporter themeExporter,
            IThemeImporter themeImporter,
            IExportedAnalyticsEventTracker exportedAnalyticsEventTracker,
            ISaveFileDialogWrapper saveFileDialogWrapper,
            IOpenFileDialogWrapper openFileDialogWrapper,
            IThemeFactory themeFactory,
            IImportConflictResolverFactory importConflictResolverFactory,
            IProjectAnalyticsEventTracker projectAnalyticsEventTracker,
            IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _themeExporter = themeExporter ?? throw new ArgumentNullException(nameof(themeExporter));
            _themeImporter = themeImporter ?? throw new ArgumentNullException(nameof(themeImporter));
            _exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _themeFactory = themeFactory ?? throw new ArgumentNullException(nameof(themeFactory));
            _importConflictResolverFactory = importConflictResolverFactory ?? throw new ArgumentNullException(nameof(importConflictResolverFactory));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
        }

        /// <summary>
        /// Positions matter: CreateNewThemeViewModel expects the owner before the theme factory and
        /// dialog wrapper, unlike this factory's own constructor.
        /// </summary>
        public IThemeModifyActionsViewModel GetCreateNewThemeViewModel() => new CreateNewThemeViewModel(_themeProvider, _themeManagerOwner, _themeFactory, _reusableDialogWrapper, _themeManagerThemePickerViewModel, _projectAnalyticsEventTracker);
        /// <summary>
        /// Each call builds a separate instance over the same shared services, so instance state
        /// and event subscriptions are not carried from one returned view model to the next.
        /// </summary>
        public IThemeModifyActionsViewModel GetThemeModifyActionsViewModel() => new ThemeModifyActionsViewModel(_themeProvider, _reusableDialogWrapper, _themeManagerOwner, _themeManagerThemePickerViewModel, _themeExporter, _themeImporter, _exportedAnalyticsEventTracker, _saveFileDialogWrapper, _openFileDialogWrapper, _importConflictResolverFactory, _importedAnalyticsEventTracker);
    }
}
