// Stand-in for the WiX bootstrapper application API: the result of a callback.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Answer of the application to an engine callback; the numbers match the Windows dialog results (IDOK ...).
    /// </summary>
    public enum Result
    {
        Error = -1,
        None = 0,
        Ok = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}
