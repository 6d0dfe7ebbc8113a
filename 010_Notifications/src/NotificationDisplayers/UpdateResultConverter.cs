/*
 * Translates Windows NotificationUpdateResult values into this library's UpdateResult through a
 * fixed lookup table, so platform result types stay out of callers' code.
 */
using System.Collections.Generic;
using Windows.UI.Notifications;

namespace Notifications.NotificationDisplayers
{
    public static class UpdateResultConverter
    {
        private static Dictionary<NotificationUpdateResult, UpdateResult> _notificationResultDictionary = new Dictionary<NotificationUpdateResult, UpdateResult>()
        {
            {NotificationUpdateResult.Succeeded, UpdateResult.Success },
            {NotificationUpdateResult.Failed, UpdateResult.Failed },
            {NotificationUpdateResult.NotificationNotFound, UpdateResult.NotFound }
        };

        public static UpdateResult FromNotificationUpdateResult(NotificationUpdateResult notificationUpdateResult)
        {
            // The indexer throws KeyNotFoundException for any value missing from the table, rather
            // than returning a default.
            return _notificationResultDictionary[notificationUpdateResult];
        }
    }
}
