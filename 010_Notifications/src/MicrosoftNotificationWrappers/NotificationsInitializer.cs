using Microsoft.Toolkit.Uwp.Notifications;

namespace Notifications.MicrosoftNotificationWrappers
{
    /// <summary>
    /// Registers the activator through the notifications package's desktop compatibility layer.
    /// </summary>
    public class NotificationsInitializer : INotificationsInitializer
    {
        public void RegisterForWindowsNotifications<T>() where T : NotificationActivator, new()
        {
            DesktopNotificationManagerCompat.RegisterActivator<T>();
        }
    }
}
