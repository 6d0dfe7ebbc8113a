// Stand-in for the WiX v3 bootstrapper core: a package of the bundle as the stand-in engine knows it.
using System.Collections.Generic;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// A package of the bundle, in chain order, with the ids of its MSI features.
    /// </summary>
    internal class BundlePackage
    {
        internal BundlePackage(string id)
        {
            Id = id;
        }

        internal string Id { get; }

        internal List<string> Features { get; } = new List<string>();
    }
}
