/*
 * Starts the executable at the given path directly rather than through the shell, and returns
 * without waiting for it to exit.
 */
namespace CamtasiaInstallerUI
{
    public class ProcessLauncher : IProcessLauncher
    {
        public void Launch(string processPath)
        {
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            myProcess.StartInfo.FileName = processPath;
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.Start();
        }
    }
}
