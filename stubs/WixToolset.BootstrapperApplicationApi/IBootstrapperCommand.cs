// Stand-in for the WiX bootstrapper application API: the command the bundle was started with.
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// The action and display level the bundle was started with, and its own command-line arguments.
    /// </summary>
    public interface IBootstrapperCommand
    {
        LaunchAction Action { get; }

        Display Display { get; }

        /// <summary>
        /// Splits the arguments into NAME=VALUE variables and the rest.
        /// </summary>
        MbaCommand ParseCommandLine();
    }
}
