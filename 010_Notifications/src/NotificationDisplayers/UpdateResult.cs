namespace Notifications.NotificationDisplayers
{
    /// <summary>
    /// Outcome of updating a toast already shown; NotFound means no toast matched the tag and
    /// group.
    /// </summary>
    public enum UpdateResult
    {
        Success,
        Failed,
        NotFound,
        // The name the asset download handler reads a vanished toast under.
        NotificationNotFound = NotFound,
    }
}
