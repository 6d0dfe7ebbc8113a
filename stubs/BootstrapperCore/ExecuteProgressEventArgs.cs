// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised as packages execute, with the progress of the whole execution.
    /// </summary>
    public class ExecuteProgressEventArgs : EventArgs
    {
        internal ExecuteProgressEventArgs(int overallPercentage)
        {
            OverallPercentage = overallPercentage;
        }

        public int OverallPercentage { get; }
        public Result Result { get; set; }
    }
}
