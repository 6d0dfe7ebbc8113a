// Stand-in for the WiX bootstrapper application API: the bundle as its data file describes it.
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// The packages of the bundle in chain order and the variables its command line may set.
    /// </summary>
    public class BundleInfo
    {
        public IList<PackageInfo> Packages { get; } = new List<PackageInfo>();

        public OverridableVariables OverridableVariables { get; } = new OverridableVariables();
    }
}
