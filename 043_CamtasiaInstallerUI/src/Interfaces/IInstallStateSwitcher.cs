/*
 * Contract for moving the UI to another InstallState.
 */
using CamtasiaInstallerUI.DataTypes;

namespace CamtasiaInstallerUI.Interfaces;

public interface IInstallStateSwitcher
{
    void SetInstallState(InstallState state);
}
