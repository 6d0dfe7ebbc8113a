// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when detection has finished.
    /// </summary>
    public class DetectCompleteEventArgs : EventArgs
    {
        internal DetectCompleteEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
