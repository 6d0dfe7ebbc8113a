using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WPFSharedFiles.Processes
{
    /// <summary>
    /// Starts and finds processes.
    /// </summary>
    public partial class ProcessManager : IProcessManager
    {
        public void Start(ProcessStartInfo processStartInfo)
        {
            Process.Start(processStartInfo)?.Dispose();
        }

        /// <summary>
        /// An elevated start goes through the shell's elevation prompt; lowering a process below the
        /// editor's own level is not supported.
        /// </summary>
        public void LaunchProcessWithIntegrityLevel(string applicationName, string commandLine, IntegrityLevel integrityLevel)
        {
            if (integrityLevel != IntegrityLevel.Elevated)
            {
                throw new NotSupportedException(integrityLevel.ToString());
            }
            Start(new ProcessStartInfo(applicationName, commandLine) { UseShellExecute = true, Verb = "runas" });
        }

        public IEnumerable<IProcessWrapper> GetProcessesByName(string processName)
        {
            return Process.GetProcessesByName(processName).Select(process => new ProcessWrapper(process)).ToList();
        }
    }
}
