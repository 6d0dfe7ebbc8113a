using Microsoft.Toolkit.Uwp.Notifications;

namespace Notifications.MicrosoftNotificationWrappers
{
    /// <summary>
    /// Registers the application's notification activator with Windows, so that clicking a toast
    /// reaches it; throws where Windows notifications cannot be used (for example on a build agent).
    /// </summary>
    public interface INotificationsInitializer
    {
        void RegisterForWindowsNotifications<T>() where T : NotificationActivator, new();
    }
}
