/*
 * Implements INotificationContentBuilder by discarding every call, so GetContent always yields an
 * empty string no matter what was added before.
 */
namespace Notifications.NotificationBuilders
{
    public class NoopContentBuilder : INotificationContentBuilder
    {
        public string GetContent()
        {
            return string.Empty;
        }

        public void AddLaunchParameter(string key, string value)
        { }

        public void AddText(string text)
        { }

        public void SetAttributionText(string text)
        { }

        public void AddBindableText(string textKey)
        { }

        public void AddBindableProgressBar(string titleKey, string valueKey, string valueStringKey, string statusKey)
        { }
    }
}
