/*
 * Holds a nullable WindowState slot and a call to bring the window forward.
 */
using System.Windows;

namespace WPFCamtasia.AppMainWindow
{
    public interface IMainWindowStateManager
    {
        WindowState? PreRecordingWindowState { get; set; }

        void BringWindowToFront();
    }
}
