/*
 * Relays requests to close the main window as an event. Raising it with no subscribers does
 * nothing, because of the null-conditional invoke.
 */
using System;
using CamtasiaInstallerUI.Windows;

namespace CamtasiaInstallerUI.Windows
{
    public class WindowEventAggregator : IWindowEventAggregator
    {
        public event EventHandler CloseMainWindowRequested;

        public void RequestCloseMainWindow()
        {
            this.CloseMainWindowRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
