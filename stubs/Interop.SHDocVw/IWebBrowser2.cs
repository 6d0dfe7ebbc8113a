// Stand-in for the web browser control interop: the IWebBrowser2 interface of the hosted browser.
using System;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The browser object behind a document. Declared with the interface id of the Windows SDK so
    /// that a query for it reaches the real browser where there is one; calls go through its
    /// dispatch ids.
    /// </summary>
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowser2
    {
        /// <summary>
        /// Runs a command, such as the optical zoom, on the browser.
        /// </summary>
        [DispId(0x1F6)]
        void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, IntPtr pvaOut);

        /// <summary>
        /// True keeps the browser from showing dialog boxes, such as script errors.
        /// </summary>
        [DispId(0x227)]
        bool Silent { get; set; }
    }
}
