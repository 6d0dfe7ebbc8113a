/*
 * Pairs a content builder with a displayer, letting callers obtain both from one source.
 */
using Notifications.NotificationBuilders;

namespace Notifications
{
    public interface INotificationFactory
    {
        INotificationContentBuilder CreateNotificationContentBuilder();

        INotificationDisplayer CreateNotificationDisplayer();
    }
}
