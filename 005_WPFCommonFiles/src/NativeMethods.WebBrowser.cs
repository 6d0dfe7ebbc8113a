/*
 * Declares in C# the COM interfaces, structures and HRESULT values needed to take over a
 * WebBrowser control's document UI, plus one helper that reaches the control's IWebBrowser2. The
 * handler methods use PreserveSig and return status codes instead of throwing, so an
 * implementation reports S_OK, S_FALSE or E_NOTIMPL for each call. GetWebBrowser2Interface needs a
 * loaded document, because it asks the document for the browser service.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Interop;
using SHDocVw;

namespace WPFCommonFiles
{
    /// <summary>
    /// The COM interfaces, structures and status codes of the Windows SDK through which
    /// <see cref="WebBrowserHostUIHandler"/> hosts the web browser control's document.
    /// </summary>
    public static partial class NativeMethods
    {
        /// <summary>
        /// These are kept as uint so that E_NOTIMPL, whose top bit is set, fits without an
        /// unchecked conversion; the handler methods return uint for the same reason.
        /// </summary>
        public const uint S_OK = 0;
        public const uint S_FALSE = 1;
        public const uint E_NOTIMPL = 0x80004001;

        /// <summary>
        /// The service id under which a document's service provider hands out its browser.
        /// </summary>
        private static readonly Guid SID_SWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");

        /// <summary>
        /// Passed by value to ShowContextMenu, so its field order must stay x, then y.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// This is a class rather than a struct, so ResizeBorder receives it as a pointer to the
        /// four ints without a ref modifier.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class COMRECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// The sequential layout and field order must match the native structure, because
        /// GetHostInfo fills it in place through ref.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DOCHOSTUIINFO
        {
            public int cbSize;
            public int dwFlags;
            public int dwDoubleClick;
            public IntPtr pchHostCss;
            public IntPtr pchHostNS;
        }

        /// <summary>
        /// The flag values are combined with OR and stored as an int in DOCHOSTUIINFO.dwFlags.
        /// </summary>
        [Flags]
        public enum DOCHOSTUIFLAG
        {
            ENABLE_REDIRECT_NOTIFICATION = 0x04000000,
            DPI_AWARE = 0x40000000
        }

        public enum DOCHOSTUIDBLCLICK
        {
            DEFAULT = 0
        }

        /// <summary>
        /// Lets the host decide the document's menus, borders, keys and the object its script
        /// sees as window.external.
        /// </summary>
        [ComImport]
        [Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IDocHostUIHandler
        {
            [PreserveSig]
            uint ShowContextMenu(int dwId, POINT pt, [MarshalAs(UnmanagedType.Interface)] object pcmdtReserved, [MarshalAs(UnmanagedType.Interface)] object pdispReserved);

            [PreserveSig]
            uint GetHostInfo(ref DOCHOSTUIINFO info);

            [PreserveSig]
            uint ShowUI(int dwId, [MarshalAs(UnmanagedType.Interface)] object activeObject, [MarshalAs(UnmanagedType.Interface)] object commandTarget,
                [MarshalAs(UnmanagedType.Interface)] object frame, [MarshalAs(UnmanagedType.Interface)] object doc);

            [PreserveSig]
            uint HideUI();

            [PreserveSig]
            uint UpdateUI();

            [PreserveSig]
            uint EnableModeless([MarshalAs(UnmanagedType.Bool)] bool fEnable);

            [PreserveSig]
            uint OnDocWindowActivate([MarshalAs(UnmanagedType.Bool)] bool fActivate);

            [PreserveSig]
            uint OnFrameWindowActivate([MarshalAs(UnmanagedType.Bool)] bool fActivate);

            [PreserveSig]
            uint ResizeBorder(COMRECT rect, [MarshalAs(UnmanagedType.Interface)] object doc, [MarshalAs(UnmanagedType.Bool)] bool fFrameWindow);

            [PreserveSig]
            uint TranslateAccelerator(ref MSG msg, ref Guid group, int nCmdId);

            [PreserveSig]
            uint GetOptionKeyPath([Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] pbstrKey, int dw);

            [PreserveSig]
            uint GetDropTarget([MarshalAs(UnmanagedType.Interface)] object pDropTarget, [MarshalAs(UnmanagedType.Interface)] out object ppDropTarget);

            /// <summary>
            /// The out object is handed over as IDispatch, and the document's script reaches it as
            /// window.external.
            /// </summary>
            [PreserveSig]
            uint GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);

            [PreserveSig]
            uint TranslateUrl(int dwTranslate, [MarshalAs(UnmanagedType.LPWStr)] string strUrlIn, [MarshalAs(UnmanagedType.LPWStr)] out string pstrUrlOut);

            [PreserveSig]
            uint FilterDataObject(System.Runtime.InteropServices.ComTypes.IDataObject pDo, out System.Runtime.InteropServices.ComTypes.IDataObject ppDoRet);
        }

        /// <summary>
        /// The document's hook for a host UI handler.
        /// </summary>
        [ComImport]
        [Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface ICustomDoc
        {
            /// <summary>
            /// Returns int rather than uint, so a failure code from this call comes through as a
            /// negative number.
            /// </summary>
            [PreserveSig]
            int SetUIHandler(IDocHostUIHandler pUIHandler);
        }

        [ComImport]
        [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IOleServiceProvider
        {
            /// <summary>
            /// The out object is marshalled as IDispatch, and GetWebBrowser2Interface then casts it
            /// to IWebBrowser2.
            /// </summary>
            [PreserveSig]
            int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }

        /// <summary>
        /// The browser behind the control's loaded document, asked of the document's service
        /// provider; null while no document is loaded.
        /// </summary>
        public static IWebBrowser2 GetWebBrowser2Interface(WebBrowser browser)
        {
            // The pattern test fails both when Document is null and when it does not implement the
            // service provider; either way the method returns null.
            if (browser.Document is not IOleServiceProvider serviceProvider)
            {
                return null;
            }

            // These are copied into locals because neither a static readonly field nor a Type
            // property can be passed by ref.
            var serviceGuid = SID_SWebBrowserApp;
            var iid = typeof(IWebBrowser2).GUID;
            // Only result decides the outcome: if the query leaves it null or of another type, the
            // as-cast below turns it into null.
            serviceProvider.QueryService(ref serviceGuid, ref iid, out object result);
            return result as IWebBrowser2;
        }
    }
}
