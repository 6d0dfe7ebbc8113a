// Stand-in for the WiX bootstrapper application API: the variables the command line may set.
using System.Collections.Generic;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Names of the bundle variables that the command line may set, compared case-sensitively.
    /// </summary>
    public class OverridableVariables
    {
        public ISet<string> Names { get; } = new HashSet<string>();
    }
}
