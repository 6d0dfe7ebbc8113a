/*
 * Holds one set of injected services and builds theme-action view models from them on demand. Each
 * Get method returns a new instance per call and hands over the same provider, owner, dialog
 * wrapper and picker view model, so every created view model acts on one shared theme list and
 * selection. Services are split between the two: the theme factory and project analytics tracker
 * reach only the create view model. The exporter, importer, file dialogs, conflict resolver
 * factory and imported analytics tracker reach only the modify view model.
 */
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;
using Theming.Model;
using Theming.PickerControl;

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
        /// <summary>
        /// Forwarded only to CreateNewThemeViewModel, as is _projectAnalyticsEventTracker; the
        /// modify view model never receives either.
        /// </summary>
        private readonly IThemeFactory _themeFactory;
        private readonly IImportConflictResolverFactory _importConflictResolverFactory;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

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
                                                     IProjectAnalyticsEventTracker projectAnalyticsEventTracker, IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            // Nulls are rejected when the factory itself is built, so a missing registration fails
            // at composition time instead of on the first Get call.
            _themeProvider = themeProvider ?? throw new System.ArgumentNullException(nameof(themeProvider));
            _themeManagerOwner = themeManagerOwner ?? throw new System.ArgumentNullException(nameof(themeManagerOwner));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new System.ArgumentNullException(nameof(reusableDialogWrapper));
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new System.ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _themeExporter = themeExporter ?? throw new System.ArgumentNullException(nameof(themeExporter));
            _themeImporter = themeImporter ?? throw new System.ArgumentNullException(nameof(themeImporter));
            _exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new System.ArgumentNullException(nameof(exportedAnalyticsEventTracker));
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new System.ArgumentNullException(nameof(saveFileDialogWrapper));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new System.ArgumentNullException(nameof(openFileDialogWrapper));
            _themeFactory = themeFactory ?? throw new System.ArgumentNullException(nameof(themeFactory));
            _importConflictResolverFactory = importConflictResolverFactory ?? throw new System.ArgumentNullException(nameof(importConflictResolverFactory));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new System.ArgumentNullException(nameof(projectAnalyticsEventTracker));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new System.ArgumentNullException(nameof(importedAnalyticsEventTracker));
        }
            /// <summary>
            /// Builds a new instance on each call; the arguments are positional, so any change to
            /// the CreateNewThemeViewModel constructor order must be mirrored here.
            /// </summary>
            public CreateNewThemeViewModel GetCreateNewThemeViewModel()
        {
            return new CreateNewThemeViewModel(_themeProvider, _themeManagerOwner, _themeFactory, _reusableDialogWrapper, _themeManagerThemePickerViewModel, 
                                                _projectAnalyticsEventTracker);
        }

        /// <summary>
        /// Returns a new view model on each call, and every instance subscribes to the shared
        /// picker's SelectedThemeHasChanged in its constructor, so each call adds another handler
        /// to that event.
        /// </summary>
        public ThemeModifyActionsViewModel GetThemeModifyActionsViewModel()
        {
            // Argument order follows ThemeModifyActionsViewModel's constructor, which takes the
            // provider first and the dialog wrapper before the owner, unlike the field order
            // above.
            return new ThemeModifyActionsViewModel(_themeProvider, _reusableDialogWrapper, _themeManagerOwner, _themeManagerThemePickerViewModel, 
                                                    _themeExporter, _themeImporter, _exportedAnalyticsEventTracker, _saveFileDialogWrapper, _openFileDialogWrapper, _importConflictResolverFactory, _importedAnalyticsEventTracker);
        }
    }
}
