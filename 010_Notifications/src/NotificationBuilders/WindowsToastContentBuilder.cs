/*
 * Builds a Windows toast payload with the UWP toolkit's ToastContent object model, held in one
 * instance that each Add or Set call mutates. GetContent serialises that state to the toast XML
 * string, so call it after all other calls. Plain text is fixed when added, while bindable text
 * and progress bars store only keys whose values come later from notification data.
 */
using Microsoft.Toolkit.Uwp.Notifications;
using Windows.Storage;

namespace Notifications.NotificationBuilders
{
    public class WindowsToastContentBuilder : INotificationContentBuilder
    {
        private ToastContent _toastContent;

        public WindowsToastContentBuilder()
        {
            // The generic binding is created up front because the Add methods append to its
            // Children and SetAttributionText assigns to it directly.
            _toastContent = new ToastContent()
            {
                Visual = new ToastVisual()
                {
                    BindingGeneric = new ToastBindingGeneric()
                }
            };
        }
            


        public string GetContent()
        {
            return _toastContent.GetContent();
        }

        public void AddLaunchParameter(string key, string value)
        {
            // The separator goes only between pairs: adding ("a","1") and then ("b","2") gives
            // Launch "a=1&b=2".
            if (!string.IsNullOrEmpty(_toastContent.Launch))
            {
                _toastContent.Launch += "&";
            }
            _toastContent.Launch += $"{key}={value}";
        }

        public void AddText(string text)
        {
            _toastContent.Visual.BindingGeneric.Children.Add(
                new AdaptiveText()
                {
                    Text = text
                });
        }

        public void SetAttributionText(string text)
        {
            // Each call replaces the previous attribution rather than adding another one.
            _toastContent.Visual.BindingGeneric.Attribution = new ToastGenericAttributionText()
            {
                Text = text
            };
        }

        public void AddBindableText(string textKey)
        {
            // Only the key is stored; the shown text comes from the data value supplied under this
            // key when the toast is shown or updated.
            _toastContent.Visual.BindingGeneric.Children.Add(
                new AdaptiveText()
                {
                    Text = new BindableString(textKey)
                });
        }

        public void AddBindableProgressBar(string titleKey, string valueKey, string valueStringKey, string statusKey)
        {
            // All four parts are bound, so the data needs a value under each of the four keys for
            // the bar to be filled in.
            _toastContent.Visual.BindingGeneric.Children.Add(
                new AdaptiveProgressBar()
                {
                    Title = new BindableString(titleKey),
                    Value = new BindableProgressBarValue(valueKey),
                    ValueStringOverride = new BindableString(valueStringKey),
                    Status = new BindableString(statusKey)
                });
        }
    }
}
