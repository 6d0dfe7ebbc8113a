using System;
using WPFCamtasia.UI;

namespace WPFCamtasia.Extensibility.Contexts
{
    public interface IWelcomeWindowAppContext : ObsaDex.ExtensibilityFramework.IAppContext
    {
        void SetWelcomeWindowViewService(IWelcomeWindowViewService welcomeWindowViewService);

        /// <summary>
        /// Some action that occurs after the welcome window is closed.
        /// </summary>
        void SetCloseAction(Action action);

        void ShowWelcomeWindow();

        void HideWelcomeWindow();

        void DoCloseAction();
    }

    /// <summary>
    /// Holds the welcome window view service and the action to run when it closes; every call is a
    /// no-op until a service is set.
    /// </summary>
    public class WelcomeWindowAppContext : IWelcomeWindowAppContext
    {
        private Action _closeAction;
        private IWelcomeWindowViewService _welcomeWindowViewService;

        public void SetWelcomeWindowViewService(IWelcomeWindowViewService welcomeWindowViewService)
        {
            _welcomeWindowViewService = welcomeWindowViewService;
        }

        public void SetCloseAction(Action action)
        {
            _closeAction = action;
        }

        public void ShowWelcomeWindow()
        {
            try
            {
                _welcomeWindowViewService?.Show();
            }
            catch (System.InvalidOperationException )
            {
                // Exception: Windows can only be shown on Dispatcher threads.
                // Do nothing -- assume that the whole reason we are trying to show the window is because of an unhandled exception
            }
        }

        public void HideWelcomeWindow()
        {
            try
            {
                _welcomeWindowViewService?.Hide();
            }
            catch(System.InvalidOperationException )
            {
                // Exception: Windows can only be shown on Dispatcher threads.
                // Do nothing -- assume that the whole reason we are trying to show the window is because of an unhandled exception
            }
        }

        /// <summary>
        /// Passes the stored action, which may still be null if SetCloseAction was never called.
        /// </summary>
        public void DoCloseAction()
        {
            _welcomeWindowViewService?.DoActionAndClose(_closeAction);
        }
    }
}
