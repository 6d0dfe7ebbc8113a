using System;
using System.Text;
using Notifications.NotificationBuilders;

namespace WPFCommonFiles.Notifications
{
    /// <summary>
    /// Builds the plain text a message box shows: the texts one per line, then the attribution.
    /// Launch parameters and bindable parts do not apply to a message box and are left out.
    /// </summary>
    public class MessageBoxNotificationContentBuilder : INotificationContentBuilder
    {
        private readonly StringBuilder _text = new StringBuilder();
        private string _attributionText;

        public string GetContent()
        {
            return string.IsNullOrEmpty(_attributionText)
                ? _text.ToString()
                : _text + Environment.NewLine + _attributionText;
        }

        public void AddLaunchParameter(string key, string value)
        { }

        public void AddText(string text)
        {
            if (_text.Length > 0)
            {
                _text.AppendLine();
            }
            _text.Append(text);
        }

        public void SetAttributionText(string text)
        {
            _attributionText = text;
        }

        public void AddBindableText(string textKey)
        { }

        public void AddBindableProgressBar(string titleKey, string valueKey, string valueStringKey, string statusKey)
        { }
    }
}
