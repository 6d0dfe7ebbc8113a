/*
 * Holds a process-wide static event that any code can raise to announce a culture change to all
 * subscribed handlers.
 */
using System;

namespace CamtasiaInstallerUI.Localization
{
    public static class CultureObserver
    {
        public static event EventHandler CultureChanged;

        public static void RaiseCultureChanged(object sender)
        {
            CultureChanged?.Invoke(sender, EventArgs.Empty);
        }
    }
}
