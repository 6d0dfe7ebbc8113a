/*
 * Owns at most one shot-list window at a time. The window is created on demand with the shared
 * view model and dropped when it closes, so the next Show builds a fresh one. The scripting object
 * may arrive before or after the window exists and is attached in both cases. Closing the window
 * raises Closed for listeners, and the project-state handler sends an open window's browser back
 * to the view model's current URL.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// This exposes a minimal interface of the ShotListWindow object so that the extension can commuincate with it without a direct dependency.
    /// </summary>
    public class ShotListWindowProvider : IShotListWindowProvider
    {
        private ShotListWindow _shotListWindow;
        private ShotListScriptingObject _shotListScriptingObject;
        private ShotListViewModel _viewModel;

        private void GenerateShotListWindowIfNeeded()
        {
            if (_shotListWindow == null)
            {
                _shotListWindow = new ShotListWindow(_viewModel)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
                _shotListWindow.Closed += OnShotListWindowClosed;
                if (_shotListScriptingObject != null) { _shotListWindow.SetObjectForScripting(_shotListScriptingObject); }
            }
        }

        public ShotListWindowProvider(ShotListViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event EventHandler Closed;

        protected virtual void OnClosed(EventArgs e)
        {
            Closed?.Invoke(this, e);
        }

        public void Show()
        {
            // Creates and shows a window only when none exists; otherwise it just brings the open
            // window forward.
            if (_shotListWindow == null)
            {
                GenerateShotListWindowIfNeeded();
                _shotListWindow.Show();
            }
            else
            {
                Activate();
            }
        }

        private void OnShotListWindowClosed(object sender, EventArgs e)
        {
            // A closed WPF window cannot be shown again. So the handler is removed and the
            // reference cleared before Closed is raised.
            _shotListWindow.Closed -= OnShotListWindowClosed;
            _shotListWindow = null;
            OnClosed(e);
        }

        public void Activate()
        {
            _shotListWindow?.Activate();
        }

        public void DispachAction(Action action)
        {
            _shotListWindow?.Dispatcher.BeginInvoke(action);
        }

        public void SetScriptingObject(ShotListScriptingObject shotListScriptingObject)
        {
            _shotListScriptingObject = shotListScriptingObject;
            _shotListWindow?.SetObjectForScripting(_shotListScriptingObject);
        }

        public void ProjectStateUpdatedHandler(bool projectHasSelectedShotList)
        {
            var browser = _shotListWindow?.shotListBrowser;
            try
            {
                // If navigation throws a COMException, it is tried once more later on the
                // application dispatcher, and that retry reads CurrentURL when it runs. With no
                // window open, nothing is navigated.
                browser?.Navigate(_viewModel.CurrentURL);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)delegate
                {
                    browser?.Navigate(_viewModel.CurrentURL);
                });
            }
        }
    }
}
