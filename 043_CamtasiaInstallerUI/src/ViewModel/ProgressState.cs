/*
 * Phases a progress display can report: preparation, three package installs, and the remaining
 * operations.
 */
namespace CamtasiaInstallerUI.ViewModel;

public enum ProgressState
{
    Prepare,
    InstallWebView2,
    InstallMSVCRedist,
    InstallCamtasia,
    Modify,
    Repair,
    Uninstall,
    Cancel,
}
