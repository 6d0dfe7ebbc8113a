/*
 * Configures the reusable dialog used for project settings. The constructor builds the
 * EditingDimensionsViewModel from the injected services and the timeline-empty flag. It then fills
 * in the base dialog's header, Apply and Cancel buttons, help button and automation ID. The help
 * hook opens the project-dimensions online help topic through the URL launcher gate.
 */
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Project;
using IEditingDimensionsDlg = WPFCommonFiles.Interfaces.IEditingDimensionsDlg;
using Theming.Colors;
using WPFCommonFiles.LoudnessNormalization;
using WPFCommonFiles.ProjectEditRate;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ViewModel;

public class ProjectSettingsDlgViewModel : ReusableDialogViewModel
{
    private readonly IUrlLauncherGate _urlLauncherGate;

    /// <summary>
    /// isTimelineEmpty is only forwarded to the child view model; this class keeps no copy of it.
    /// </summary>
    public ProjectSettingsDlgViewModel(
        IThemeColorPaletteFactory themeColorPaletteFactory,
        IEditingDimensionsDlg editingDimensions,
        IUrlLauncherGate urlLauncherGate,
        IProjectRatesProvider projectRateProvider,
        IProjectSettingsAutoNormalizationModifierViewModel projectSettingsAutoNormalizationModifierViewModel,
        bool isTimelineEmpty)
    {
        // setup viewmodels
        EditingDimensionsVM = new(editingDimensions, themeColorPaletteFactory, projectSettingsAutoNormalizationModifierViewModel, projectRateProvider, isTimelineEmpty);

        // Kept only for ShowHelp; no other member uses it.
        _urlLauncherGate = urlLauncherGate;

        // set the inherited properties
        ShowHelpButton = true;
        HeaderText = Resources.IDS_Editing_Dimensions_Header;
        ShowPrimaryActionButton = true;
        ShowSecondaryActionButton = true;
        PrimaryButtonText = Resources.IDS_Apply;
        SecondaryButtonText = Resources.IDS_Cancel;

        // automation properties
        ReusableDialogAutomationID = NeverTranslateNS.NeverTranslateClass.NeverTranslate("t-ProjectSettingsDialog"); 
    }

    /// <summary>
    /// Gets the view model of dimensions.
    /// </summary>
    public EditingDimensionsViewModel EditingDimensionsVM { get; private set; }

    /// <summary>
    /// Opens the handler for the help button.
    /// </summary>
    protected override void ShowHelp()
    {
        // Overrides the base dialog's help hook; ShowHelpButton is set true in the constructor so
        // the help button is offered.
        _urlLauncherGate.LaunchOnlineHelp(HelpTopics.ProjectDimensions);
    }
}
