/*
 * Contract between the UI and the bootstrapper host. It covers string variable access by name; the
 * install, modify, repair, uninstall and cancel actions; quitting with an exit code; typed getters
 * and setters for each user option, the install directory and the internal state; and restart
 * handling. The installation size is returned through a ref parameter.
 */
namespace CamtasiaInstallerUI.Interfaces;

public interface ICamtasiaBootstrapperApplication
{
    string GetString(string stringName);
    void SetString(string stringName, string value);

    void Repair();
    void Uninstall();
    void Modify();
    void Install();
    bool Cancel();
    bool CheckCamtasiaRunning();
    void Quit(int exitCode);
    string DesiredProgramFilesPath();
    void GetInstallationSize(ref long lInstallSize);

    bool IsPowerPointFeatureEnabled();
    void SetPowerPointFeatureEnabled(bool enabled);

    string GetInstallDir();
    void SetInstallDir(string installLocation);
    bool GetCreateDesktopShortcut();
    void SetCreateDesktopShortcut(bool createDesktopShortcut);
    bool GetStartCamtasia();
    void SetStartCamtasia(bool startCamtasia);
    bool GetKeepUserData();
    void SetKeepUserData(bool keepUserData);
    string GetBootstrapperInternalState();
    void SetBootstrapperInternalState(string state);

    bool RequiresRestart();
    void SetShouldRestartOnExit(bool shouldRestart);
}
