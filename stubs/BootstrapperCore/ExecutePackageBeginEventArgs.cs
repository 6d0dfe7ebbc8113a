// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine starts executing a package.
    /// </summary>
    public class ExecutePackageBeginEventArgs : EventArgs
    {
        internal ExecutePackageBeginEventArgs(string packageId)
        {
            PackageId = packageId;
        }

        public string PackageId { get; }
        public Result Result { get; set; }
    }
}
