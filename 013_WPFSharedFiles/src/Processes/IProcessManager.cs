/*
 * Contract for starting processes, starting one at a chosen integrity level, and finding running
 * processes by name as disposable wrappers.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace WPFSharedFiles.Processes
{
    public interface IProcessManager
    {
        void Start(ProcessStartInfo processStartInfo);
        void LaunchProcessWithIntegrityLevel(string applicationName, string commandLine, ProcessManager.IntegrityLevel integrityLevel);
        IEnumerable<IProcessWrapper> GetProcessesByName(string processName);
    }
}
