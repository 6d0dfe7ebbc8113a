/*
 * Turns toast XML into Windows toast notifications and reports each toast's life cycle through
 * ToastStatusChanged. Show raises the showing status itself, while activated, dismissed and failed
 * come from handlers attached when the toast is built. An updatable toast carries a
 * NotificationData whose binding values UpdateNotification later replaces, finding the toast by
 * its tag and group. Listeners tell toasts apart by the tag in the event arguments.
 */
using System;
using System.Collections.Generic;
using Microsoft.Toolkit.Uwp.Notifications;
using Notifications.NotificationDisplayers;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace Notifications
{
    /// <summary>
    /// Shows Windows toasts from the content a WindowsToastContentBuilder yields; a toast is found
    /// again for updates by its tag and group.
    /// </summary>
    public class WindowsNotificationDisplayer : INotificationDisplayer
    {
        public void ShowNotification(string tag, string group, string content)
        {
            Show(CreateToast(tag, group, content));
        }

        public void ShowUpdatableNotification(string tag, string group, string content, IReadOnlyDictionary<string, string> bindingKeysAndInitialValues)
        {
            var toast = CreateToast(tag, group, content);
            // The data is attached before the toast is shown, so a later update has bound values
            // to replace.
            toast.Data = CreateData(bindingKeysAndInitialValues);
            Show(toast);
        }

        public UpdateResult UpdateNotification(string tag, string group, IReadOnlyDictionary<string, string> bindingKeysAndNewValues)
        {
            // A new notifier is created for each call. The platform's update result tells whether
            // a toast with this tag and group was found.
            var result = DesktopNotificationManagerCompat.CreateToastNotifier().Update(CreateData(bindingKeysAndNewValues), tag, group);
            return UpdateResultConverter.FromNotificationUpdateResult(result);
        }

        public event EventHandler<ToastStatusEventArgs> ToastStatusChanged;

        private ToastNotification CreateToast(string tag, string group, string content)
        {
            var xml = new XmlDocument();
            // LoadXml throws when the content is not well-formed XML, so no toast is built or
            // shown.
            xml.LoadXml(content);
            var toast = new ToastNotification(xml)
            {
                Tag = tag,
                Group = group
            };
            // The handlers capture the tag passed in, so each event reports the tag the toast was
            // created with.
            toast.Activated += (sender, args) => OnToastStatusChanged(tag, ToastStatus.Activated);
            toast.Dismissed += (sender, args) => OnToastStatusChanged(tag, ToastStatus.Dismissed);
            toast.Failed += (sender, args) => OnToastStatusChanged(tag, ToastStatus.Failed);
            return toast;
        }

        private void Show(ToastNotification toast)
        {
            DesktopNotificationManagerCompat.CreateToastNotifier().Show(toast);
            // Showing is raised straight after the notifier call, not from a platform event.
            OnToastStatusChanged(toast.Tag, ToastStatus.Showing);
        }

        private static NotificationData CreateData(IReadOnlyDictionary<string, string> bindingKeysAndValues)
        {
            var data = new NotificationData();
            // An empty dictionary gives data with no values.
            foreach (var pair in bindingKeysAndValues)
            {
                data.Values[pair.Key] = pair.Value;
            }
            return data;
        }

        private void OnToastStatusChanged(string tag, ToastStatus status)
        {
            ToastStatusChanged?.Invoke(this, new ToastStatusEventArgs { Tag = tag, Result = status });
        }
    }
}
