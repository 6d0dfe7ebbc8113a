// Stand-in for the WiX bootstrapper application API: a package of the bundle.
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// A package of the bundle, in chain order, with the ids of its MSI features.
    /// </summary>
    public class PackageInfo
    {
        public PackageInfo(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public IList<string> Features { get; } = new List<string>();
    }
}
