using System.Windows;
using WPFCommonFiles;

namespace WPFCamtasia.MessageHook
{
    /// <summary>
    /// This class is only responsible for showing the message window/dialog.  It doesn't create the elements
    /// that message window displays.
    /// </summary>
    public class ShowWindowHook
    {
        public ShowWindowHook(IMessageHookWindow hookWindow, IEventManager eventManager)
        {
            // The lambda keeps hookWindow alive as long as eventManager holds this handler, and it
            // is never removed.
            eventManager.ShowWindow += (_, e) =>
            {
                // Every request is applied as given, so repeated requests for the same visibility
                // just set it again.
                hookWindow.Visibility = e.NewVisibility;
            };
        }
    }

    /// <summary>
    /// Simplifies unit testing show/hide of window by not requiring  Window class
    /// </summary>
    public interface IMessageHookWindow
    {
        /// <summary>
        /// Makes the element / window appear or dissapear
        /// </summary>
        Visibility Visibility { set; }
    }
}
