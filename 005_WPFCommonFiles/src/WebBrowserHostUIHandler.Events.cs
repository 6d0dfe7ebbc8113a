/*
 * Connects a browser's COM event source to this handler. AddWebBrowserEventHandlers looks up the
 * DWebBrowserEvents connection point on the object that NativeMethods.GetWebBrowser2Interface
 * returns. It then advises a new sink, and the sink forwards each BeforeNavigate call to the
 * handler. The connection point and cookie fields are the only state shared by adding and
 * removing, so each handler keeps at most one advise.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Controls;
using SHDocVw;

namespace WPFCommonFiles
{
    /// <summary>
    /// Hears the loaded document's browser events through a sink advised on the browser's
    /// connection point; a navigation away unadvises it.
    /// </summary>
    public sealed partial class WebBrowserHostUIHandler
    {
        /// <summary>
        /// Null while no sink is advised. Together with the cookie, this is what Unadvise needs to
        /// detach the sink.
        /// </summary>
        private IConnectionPoint _eventsConnectionPoint;
        private int _eventsCookie;

        private void AddWebBrowserEventHandlers(WebBrowser browser)
        {
            // Drops any earlier advise first, so calling this twice does not leave two sinks
            // firing for one event.
            RemoveWebBrowserEventHandlers(browser);

            // When the returned object is not a connection point container, including null, no
            // sink is advised and the connection point stays null.
            if (NativeMethods.GetWebBrowser2Interface(browser) is IConnectionPointContainer container)
            {
                var iid = typeof(DWebBrowserEvents).GUID;
                container.FindConnectionPoint(ref iid, out _eventsConnectionPoint);
                // The cookie identifies this advise so that the later Unadvise can detach it.
                _eventsConnectionPoint.Advise(new WebBrowserEventsSink(this), out _eventsCookie);
            }
        }

        private void RemoveWebBrowserEventHandlers(WebBrowser browser)
        {
            _eventsConnectionPoint?.Unadvise(_eventsCookie);
            // Cleared so that a second removal does not unadvise the same cookie again.
            _eventsConnectionPoint = null;
        }

        /// <summary>
        /// COM calls the sink through the event interface, so it must be COM-visible.
        /// ClassInterfaceType.None exposes only the DWebBrowserEvents interface.
        /// </summary>
        [ComVisible(true)]
        [ClassInterface(ClassInterfaceType.None)]
        private sealed class WebBrowserEventsSink : DWebBrowserEvents
        {
            private readonly WebBrowserHostUIHandler _handler;

            public WebBrowserEventsSink(WebBrowserHostUIHandler handler)
            {
                _handler = handler;
            }

            public void BeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel)
            {
                // Cancel is passed by reference, so setting it in the handler stops the
                // navigation.
                _handler.OnWebBrowserBeforeNavigate(URL, Flags, TargetFrameName, ref PostData, Headers, ref Cancel);
            }

            public void NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
            {
                OnWebBrowserNewWindow(URL, Flags, TargetFrameName, ref PostData, Headers, ref Processed);
            }
        }
    }
}
