/*
 * Tells ToastStatusChanged subscribers which tagged toast reached which ToastStatus.
 */
using System;

namespace Notifications.NotificationDisplayers
{
    public class ToastStatusEventArgs : EventArgs
    {
        public string Tag { get; set; }

        public ToastStatus Result { get; set; }
    }
}
