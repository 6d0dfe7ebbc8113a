namespace Notifications.NotificationDisplayers
{
    /// <summary>
    /// States a shown toast can report through ToastStatusChanged.
    /// </summary>
    public enum ToastStatus
    {
        Showing,
        Activated,
        Dismissed,
        Failed,
        // The name the asset download handler records a toast under when it shows it.
        Created = Showing,
    }
}
