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
    }
}
