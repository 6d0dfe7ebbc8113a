// Stand-in for the WiX bootstrapper application API: what the engine does when it shuts down.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// What the engine does when the application shuts down. The older API spells the members out
    /// in full.
    /// </summary>
    public enum BOOTSTRAPPER_SHUTDOWN_ACTION
    {
#if WIX_MBA_CORE
        BOOTSTRAPPER_SHUTDOWN_ACTION_NONE,
        BOOTSTRAPPER_SHUTDOWN_ACTION_RESTART
#else
        None,
        Restart
#endif
    }
}
