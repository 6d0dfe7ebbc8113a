/*
 * Contract for the welcome window: showing it modal or not, hiding, closing after an action, and
 * reloading tutorials.
 */
using System;

namespace WPFCamtasia.UI
{
    public interface IWelcomeWindowViewService
    {
        bool? ShowDialog();
        void Close();
        void DoActionAndClose(Action action);
        void OpenSelectedRecentProject();
        void ReloadTutorials();

        void Hide();
        void Show();
    }
}
