using System.Collections.Generic;
using Notifications.NotificationDisplayers;

namespace Notifications
{
    /// <summary>
    /// Shows toasts by tag and group; that pair identifies a toast for later updates.
    /// </summary>
    public interface INotificationDisplayer
    {
        void ShowNotification(string tag, string group, string content);

        /// <summary>
        /// The dictionary supplies starting values for every binding key used in the content, such
        /// as those from bindable text or progress bars.
        /// </summary>
        void ShowUpdatableNotification(string tag, string group, string content, IReadOnlyDictionary<string, string> bindingKeysAndInitialValues);

        /// <summary>
        /// Updates a notification to have new values
        /// </summary>
        /// <param name="tag">The unique name of the notification in the group</param>
        /// <param name="group">The name of the group that the notification has been shown in</param>
        /// <param name="bindingKeysAndNewValues">The new values to update the notification with</param>
        /// <returns>The result of the update</returns>
        UpdateResult UpdateNotification(string tag, string group, IReadOnlyDictionary<string, string> bindingKeysAndNewValues);

        /// <summary>
        /// Event triggered when the state of a notification changes
        /// </summary>
        event System.EventHandler<ToastStatusEventArgs> ToastStatusChanged;
    }
}
