/*
 * Contract for starting a process from its path.
 */
namespace CamtasiaInstallerUI;

public interface IProcessLauncher
{
    void Launch(string processPath);
}
