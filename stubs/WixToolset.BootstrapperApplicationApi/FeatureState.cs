// Stand-in for the WiX bootstrapper application API: the state of an MSI feature.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// State of a feature of an MSI package.
    /// </summary>
    public enum FeatureState
    {
        Unknown,
        Absent,
        Local
    }
}
