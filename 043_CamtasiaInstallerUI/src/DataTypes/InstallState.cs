/*
 * The states the installer UI switches between, from idle through options, progress and finish.
 */
namespace CamtasiaInstallerUI.DataTypes;

public enum InstallState
{
    None,
    Install,
    Uninstall,
    Modify,
    Change,
    Progress,
    Finished,
    ErrorMessage,
    CSIsRunning,
    Options,
}
