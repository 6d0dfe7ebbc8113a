/*
 * Turns a theme importer's success and failure events into modal messages for the user. The
 * constructor subscribes both handlers, so the mediator reacts to imports from the moment it is
 * built. On success, the message is owned by the theme manager window if that window exists and is
 * visible, and by the main window otherwise. When that dialog returns true, the imported theme is
 * selected in the picker, and the theme manager is opened if it was not already showing. On
 * failure, an error message naming the theme is shown.
 */
using WPFSharedFiles;

using InteropDependencies.ExternalWebAccess;

using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

using WPFElementsRes.Properties;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;

namespace Theming.ThemeActions
{
    public class ThemeImportMediator
    {
        private readonly IThemeManagerOwner _themeManagerWindowOwner;
        private readonly IThemeImporter _themeImporter;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly PickerControl.IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
        private readonly IThemeManagerDisplayer _themeManagerDisplayer;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        public ThemeImportMediator(IThemeManagerOwner themeManagerWindowOwner, IThemeImporter themeImporter, IReusableDialogWrapper reusableDialogWrapper, PickerControl.IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel, IThemeManagerDisplayer themeManagerDisplayer, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            // Each dependency is checked for null here, so the handlers can use the fields without
            // further checks.
            _themeManagerWindowOwner = themeManagerWindowOwner ?? throw new System.ArgumentNullException("themeManagerWindowOwner");
            _themeImporter = themeImporter ?? throw new System.ArgumentNullException("themeImporter");
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new System.ArgumentNullException("reusableDialogWrapper");
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new System.ArgumentNullException("themeManagerThemePickerViewModel");
            _themeManagerDisplayer = themeManagerDisplayer ?? throw new System.ArgumentNullException("themeManagerDisplayer");
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new System.ArgumentNullException("applicationMainWindowWrapper");

            _themeImporter.ImportSucceeded += _themeImporter_ImportSucceeded;
            _themeImporter.ImportFailed += _themeImporter_ImportFailed;
        }

        void _themeImporter_ImportSucceeded(object sender, ThemeImportEventArgs e)
        {
            // True only when the theme manager window exists and is visible. The null test comes
            // first, so IsVisible is never read on a null window.
            var doesThemeManagerNeedShowing = _themeManagerWindowOwner.Window is not null && _themeManagerWindowOwner.Window.IsVisible;
            var dialogOwner = doesThemeManagerNeedShowing ? _themeManagerWindowOwner.Window : _applicationMainWindowWrapper.Window;

            // The success message is built from the theme name, and the dialog also carries a
            // view-theme button and a help topic. Its bool result decides whether anything happens
            // next.
            if (_reusableDialogWrapper.ShowModal(
                dialogOwner,
                "Camtasia Editor",
                string.Format(WPFElementsRes.Properties.Resources.IDS_Import_Succeeded, e.ThemeName),
                NeverTranslateNS.NeverTranslateClass.NeverTranslate("t-FinishImportingThemeDialog"),
                WPFElementsRes.Properties.Resources.IDS_View_Theme,
                MessageBoxContentImage.Information,
                HelpTopics.TimelineThemes
                ))
            {
                // Selects the theme by the ThemeId carried in the event arguments.
                _themeManagerThemePickerViewModel.SelectTheme(e.ThemeId);
            
                // The open command runs only when the window was not visible, so an already
                // visible theme manager is left as it is.
                if (!doesThemeManagerNeedShowing)
                {
                    _themeManagerDisplayer.DisplayThemeManagerCommand.Execute(null);
                }
            }
        }

        void _themeImporter_ImportFailed(object sender, ThemeImportEventArgs e)
        {
            var doesThemeManagerNeedShowing = _themeManagerWindowOwner.Window is not null && _themeManagerWindowOwner.Window.IsVisible;
            var dialogOwner = doesThemeManagerNeedShowing ? _themeManagerWindowOwner.Window : _applicationMainWindowWrapper.Window;

            // Shows an error message with the event's theme name. Its result is not checked, so
            // nothing else follows.
            _reusableDialogWrapper.ShowModal(
                "Camtasia Editor",
                string.Format(WPFElementsRes.Properties.Resources.IDS_Import_Failed, e.ThemeName),
                MessageBoxContentImage.Error
                );
        }
    }
}
