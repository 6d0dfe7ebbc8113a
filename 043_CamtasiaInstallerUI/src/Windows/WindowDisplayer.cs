/*
 * Shows the restart prompt modally and returns true only when the dialog result is true; false and
 * null both map to false.
 */
using CamtasiaInstallerUI.Windows;

namespace CamtasiaInstallerUI.Windows
{
    public class WindowDisplayer : IWindowDisplayer
    {
        public bool ShowRestartWindow()
        {
            var window = new RestartWindow();
            return window.ShowDialog().GetValueOrDefault();
        }
    }
}
