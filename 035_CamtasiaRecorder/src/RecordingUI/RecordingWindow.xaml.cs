using System.ComponentModel;
using System.Windows;
using CamtasiaRecorder.Events;
using Prism.Events;

namespace CamtasiaRecorder.RecordingUI
{
    public partial class RecordingWindow : Window
    {
        /// <summary>
        /// Set only while the view model decides whether to allow closing, so nested close requests
        /// can be refused.
        /// </summary>
        private bool _isInClosing;

        public RecordingWindow(RecorderWindowViewModel vm, IEventAggregator eventAggregator)
        {
            DataContext = vm;
            InitializeComponent();
            Closing += RecordingWindow_Closing;
            eventAggregator.GetEvent<ShowRecorderFromCommandLineEvent>().Subscribe(OnShowRecorderFromCommandLine);
        }

        /// <summary>
        /// Skips Close() while a close is already being decided, because calling it then would
        /// reenter the Closing handler.
        /// </summary>
        public void RequestClose()
        {
            if (!_isInClosing)
            {
                Close();
            }
        }

        private void RecordingWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_isInClosing)
            {
                // Close() while closing causes the app to hang unlike ShowDialog() where it's OK to call Close() while closing.
                // Canceling will prevent the twin Closing events from turning into a hang, it'll only close once, but we cant
                // Close() the unowned twin window afterwards because it has already reentered the Closing event handler and
                // consumed our Close() request.
                e.Cancel = true;
                return;
            }

            // The flag is cleared again afterwards, so a refused close still allows later
            // attempts.
            _isInClosing = true;
            // The view model returns false to keep the window open, e.g. when the user declines to
            // stop.
            e.Cancel = !(DataContext as RecorderWindowViewModel).HandleRecordingWindowClosing();
            _isInClosing = false;
        }

        private void OnShowRecorderFromCommandLine()
        {
            // Restores only a minimized window; normal and maximized states are left alone.
            if (WindowState == WindowState.Minimized)
            {
                // If the menu navigated from Startup to Settings, OnNavigated disabled the minimize button which causes this.
                WindowState = WindowState.Normal;
            }
        }
    }
}
