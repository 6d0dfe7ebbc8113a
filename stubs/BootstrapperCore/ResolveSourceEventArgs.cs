// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine looks for the source of a payload; Result can ask it to download.
    /// </summary>
    public class ResolveSourceEventArgs : EventArgs
    {
        internal ResolveSourceEventArgs(string payloadId)
        {
            PayloadId = payloadId;
        }

        public string PayloadId { get; }
        public Result Result { get; set; }
    }
}
