// Stand-in for the WiX bootstrapper application API: the display level of the bundle.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// How much user interface the bundle shows.
    /// </summary>
    public enum Display
    {
        Unknown,
        Embedded,
        None,
        Passive,
        Full
    }
}
