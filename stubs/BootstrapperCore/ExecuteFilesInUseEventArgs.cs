// Stand-in for the WiX v3 bootstrapper core: arguments of an engine callback.
using System;
using System.Collections.Generic;
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Raised when files that a package replaces are in use; Result tells the engine how to go on.
    /// </summary>
    public class ExecuteFilesInUseEventArgs : EventArgs
    {
        internal ExecuteFilesInUseEventArgs(IList<string> files)
        {
            Files = files;
        }

        public IList<string> Files { get; }
        public Result Result { get; set; }
    }
}
