/*
 * Collects toast text, bindable fields and launch parameters step by step, then GetContent
 * serialises everything added so far.
 */
namespace Notifications.NotificationBuilders
{
    public interface INotificationContentBuilder
    {
        string GetContent();

        void AddLaunchParameter(string key, string value);

        void AddText(string text);

        void SetAttributionText(string text);

        void AddBindableText(string textKey);

        void AddBindableProgressBar(string titleKey, string valueKey, string valueStringKey, string statusKey);
    }
}
