/*
 * Holds the key and group-name strings for grouping notifications, as compile-time constants.
 */
namespace WPFCommonFiles.Notifications
{
    public static class NotificationGroupIdentifiers
    {
        public const string GroupKey = "Group";
        public const string AssetStoreDownloadsGroup = "AssetStoreDownloadsGroup";
    }
}
