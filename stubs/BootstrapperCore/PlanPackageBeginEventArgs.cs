// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when planning of a package starts; State is the requested state.
    /// </summary>
    public class PlanPackageBeginEventArgs : EventArgs
    {
        internal PlanPackageBeginEventArgs(string packageId, RequestState state)
        {
            PackageId = packageId;
            State = state;
        }

        public string PackageId { get; }
        public RequestState State { get; set; }
    }
}
