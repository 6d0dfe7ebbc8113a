/*
 * Operation outcomes: one per action, plus Cancel.
 */
namespace CamtasiaInstallerUI.ViewModel;

public enum FinishState
{
    Install,
    Modify,
    Repair,
    Uninstall,
    Cancel,
}
