// Stand-in for the web browser control interop: the browser's original event interface.
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The events a browser raises to a sink advised on its connection point. Declared with the
    /// interface id and dispatch ids of the Windows SDK, so the real browser calls a sink that
    /// implements it; only the two events the program handles are declared.
    /// </summary>
    [ComImport]
    [Guid("EAB22AC2-30C1-11CF-A7EB-0000C05BAE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents
    {
        /// <summary>
        /// Before each navigation; setting cancel stops it.
        /// </summary>
        [DispId(100)]
        void BeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel);

        /// <summary>
        /// When the page asks for a new window; setting processed keeps the browser from opening one.
        /// </summary>
        [DispId(107)]
        void NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed);
    }
}
