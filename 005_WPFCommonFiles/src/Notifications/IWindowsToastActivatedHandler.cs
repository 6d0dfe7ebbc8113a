/*
 * Takes the argument string of an activated Windows toast notification.
 */
using System.Web;

namespace WPFCommonFiles.Notifications
{
    public interface IWindowsToastActivatedHandler
    {
        void NotifyNotificationActivated(string arguments);
    }
}
