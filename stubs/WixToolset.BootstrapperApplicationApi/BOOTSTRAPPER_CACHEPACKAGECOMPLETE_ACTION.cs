// Stand-in for the WiX bootstrapper application API: what the engine does after caching a package.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// What the engine does after a package reached, or failed to reach, its cache. The older API
    /// spells the members out in full.
    /// </summary>
    public enum BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION
    {
#if WIX_MBA_CORE
        BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION_NONE,
        BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION_RETRY
#else
        None,
        Retry
#endif
    }
}
