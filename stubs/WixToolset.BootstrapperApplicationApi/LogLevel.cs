// Stand-in for the WiX bootstrapper application API: the log level.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Level of a message written to the bundle log.
    /// </summary>
    public enum LogLevel
    {
        None,
        Standard,
        Verbose,
        Error
    }
}
