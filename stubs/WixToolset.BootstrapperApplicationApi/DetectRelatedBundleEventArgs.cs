// Stand-in for the WiX bootstrapper application API: arguments of an engine callback.
using System;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Raised for a bundle of the same product already on the machine.
    /// </summary>
    public class DetectRelatedBundleEventArgs : EventArgs
    {
        internal DetectRelatedBundleEventArgs(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
