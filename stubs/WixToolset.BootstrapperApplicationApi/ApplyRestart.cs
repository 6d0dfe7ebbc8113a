// Stand-in for the WiX bootstrapper application API: the restart state after apply.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Whether applying the plan needs a restart of the machine.
    /// </summary>
    public enum ApplyRestart
    {
        None,
        RestartRequired,
        RestartInitiated
    }
}
