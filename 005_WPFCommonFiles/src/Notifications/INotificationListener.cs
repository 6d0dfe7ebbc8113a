/*
 * Receives an activated notification's arguments as a name-value collection.
 */
using System.Collections.Specialized;

namespace WPFCommonFiles.Notifications
{
    public interface INotificationListener
    {
        void NotificationActivated(NameValueCollection notificationArguments);
    }
}
