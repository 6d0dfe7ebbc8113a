// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine has executed a package.
    /// </summary>
    public class ExecutePackageCompleteEventArgs : EventArgs
    {
        internal ExecutePackageCompleteEventArgs(string packageId, int status)
        {
            PackageId = packageId;
            Status = status;
        }

        public string PackageId { get; }
        public int Status { get; }
        public Result Result { get; set; }
    }
}
