// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when the engine shuts the application down; Result can ask for a restart.
    /// </summary>
    public class ShutdownEventArgs : EventArgs
    {
        internal ShutdownEventArgs()
        {
        }

        public Result Result { get; set; }
    }
}
