// Stand-in for the WiX bootstrapper application API: the action the bundle runs.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// What the bundle was started to do.
    /// </summary>
    public enum LaunchAction
    {
        Unknown,
        Uninstall = 3,
        Install = 5,
        Modify,
        Repair
    }
}
