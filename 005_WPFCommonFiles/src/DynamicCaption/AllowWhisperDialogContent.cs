/*
 * Builds a dialog whose content creates its own view model. The view model sets the header, button
 * texts and behavior from resources, and when help is requested it opens a link through the URL
 * launcher gate.
 */
using InteropDependencies.ExternalWebAccess;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DynamicCaption;

public partial class AllowWhisperDialogContent : WPFSharedFiles.Dialogs.ReusableDialogContent
{
    public AllowWhisperDialogContent(IUrlLauncherGate urlLauncherGate)
    {
        InitializeComponent();
        ViewModel = new AllowWhisperDialogViewModel(urlLauncherGate);
    }
}

public class AllowWhisperDialogViewModel : WPFSharedFiles.Dialogs.ReusableDialogViewModel
{
    private readonly IUrlLauncherGate _urlLauncherGate;

    public AllowWhisperDialogViewModel(IUrlLauncherGate urlLauncherGate)
    {
        _urlLauncherGate = urlLauncherGate ?? throw new System.ArgumentNullException(nameof(urlLauncherGate));

        // The header resource is a format string, and the product name fills its first
        // placeholder.
        HeaderText = string.Format(Resources.IDS_Dynamic_Caption_AIDialogTitle, "Camtasia");
        PrimaryButtonText = Resources.IDS_Dynamic_Caption_AIDialogEnable;
        ShowSecondaryActionButton = true;
        SecondaryButtonText = Resources.IDS_Dynamic_Caption_AIDialogDisable;

        // The window close button is hidden and Escape is turned off, while the help button is
        // shown and handled by ShowHelp below.
        ShowWindowCloseButton = false;
        Margin = new System.Windows.Thickness(0, 10, 0, 0);
        EnableEscapeKey = false;
        ShowHelpButton = true;
    }

    protected override void ShowHelp()
    {
        _urlLauncherGate.LaunchAIPolicy();
    }
}
