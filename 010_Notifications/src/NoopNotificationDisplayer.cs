/*
 * Implements INotificationDisplayer without any effect: both show methods ignore their arguments,
 * UpdateNotification always returns Success, and this class never raises ToastStatusChanged.
 */
using System;
using System.Collections.Generic;
using Notifications.NotificationDisplayers;

namespace Notifications
{
    public class NoopNotificationDisplayer : INotificationDisplayer
    {
        public void ShowNotification(string tag, string group, string content)
        { }

        public void ShowUpdatableNotification(string tag, string group, string content, IReadOnlyDictionary<string, string> bindingKeysAndInitialValues)
        { }

        public UpdateResult UpdateNotification(string tag, string group, IReadOnlyDictionary<string, string> bindingKeysAndNewValues)
        {
            // Success is returned even for a tag that was never shown, so callers never take their
            // NotFound or Failed paths here.
            return UpdateResult.Success;
        }

        public event EventHandler<ToastStatusEventArgs> ToastStatusChanged;
    }
}
