/*
 * Drives a modal progress dialog around an audio sync run and exposes a command to start one. The
 * gate raises start, progress and finish events. Each handler moves onto the UI dispatcher and
 * works with the shared _audioSynchronizerProgressDialog field: the started handler creates the
 * dialog and blocks in ShowDialog, while the progress and finish handlers update or close that
 * same dialog. Closing the dialog with a false result asks the gate to cancel. Media selection
 * changes re-raise CanSyncAudio so the command re-checks whether it can run.
 */
using System;
using System.Windows;
using WPFElementsRes.Properties;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Threading;

using InteropDependencies.AudioSynchronizer;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline;

using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Services;


using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Analytics;

namespace WPFCommonFiles.AudioSynchronizer
{
    public class AudioSynchronizerViewModel : ViewModelBase, IAudioSynchronizerViewModel
    {
        private readonly IAudioSynchronizerGate _audioSynchronizerGate;
        private readonly ISelectionGate _selectionGate;
        private readonly IDispatcherService _dispatcherService;
        private readonly IAudioSynchronizerAnalyticsEventTracker _audioSynchronizerAnalyticsEventTracker;
        private readonly IAudioSynchronizerErrorDisplayer _audioSynchronizerErrorDisplayer;

        /// <summary>
        /// Non-null only while a dialog is showing: it is set before ShowDialog and cleared after
        /// it returns, which is how the progress and finish handlers tell whether a dialog is open.
        /// </summary>
        private ReusableDialog _audioSynchronizerProgressDialog;

        public ICommand SyncAudioCommand { get; }
        public bool CanSyncAudio => _audioSynchronizerGate.CanSyncAudio();

        public AudioSynchronizerViewModel(
            IAudioSynchronizerGate audioSynchronizerGate,
            ISelectionGate selectionGate,
            IDispatcherService dispatcherService,
            IAudioSynchronizerAnalyticsEventTracker audioSynchronizerAnalyticsEventTracker,
            IAudioSynchronizerErrorDisplayer audioSynchronizerErrorDisplayer)
        {
            _audioSynchronizerGate = audioSynchronizerGate ?? throw new ArgumentNullException(nameof(audioSynchronizerGate));
            _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            _audioSynchronizerAnalyticsEventTracker = audioSynchronizerAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(audioSynchronizerAnalyticsEventTracker));
            _audioSynchronizerErrorDisplayer = audioSynchronizerErrorDisplayer ?? throw new ArgumentNullException(nameof(audioSynchronizerErrorDisplayer));

            _audioSynchronizerGate.AudioSyncStarted += OnAudioSyncStarted;
            _audioSynchronizerGate.AudioSyncProgressChanged += OnAudioSyncProgressChanged;
            _audioSynchronizerGate.AudioSyncFinished += OnAudioSyncFinished;

            // The command's enabled state comes from the gate through CanSyncAudio, and
            // OnMediaSelectionChanged raises that property's change notification so the state is
            // read again.
            SyncAudioCommand = new ActionCommand(SyncAudio, () => CanSyncAudio).Observe(this, nameof(CanSyncAudio));
            _selectionGate.MediaSelectionChanged += OnMediaSelectionChanged;
        }

        private void OnAudioSyncStarted(object sender, EventArgs e)
        {
            _dispatcherService.BeginInvokeIfNecessary(() =>
            {
                // A second start event while a dialog is open is ignored, so only one progress
                // dialog exists at a time.
                if (_audioSynchronizerProgressDialog != null)
                {
                    return;
                }

                _audioSynchronizerProgressDialog = new ReusableDialog(
                    new CustomControls.ProgressDialogContent(Resources.IDS_SyncMedia_Title, Resources.IDS_SyncMedia_Syncing_Media))
                {
                    Owner = Application.Current.MainWindow,
                    ShowInTaskbar = true
                };

                // A modal WPF window runs a nested message loop, so queued progress and finish
                // callbacks still run while this call waits.
                var dialogResult = _audioSynchronizerProgressDialog.ShowDialog();
                // Only an explicit false result counts as a cancel; true, which the finish handler
                // sets, and null both skip it.
                if (dialogResult.HasValue == true && dialogResult.Value == false)
                {
                    _audioSynchronizerGate.CancelAudioSync();
                }
                // Clearing the field lets the next start event open a new dialog.
                _audioSynchronizerProgressDialog = null;
            }, DispatcherPriority.Normal);
        }

        private void OnAudioSyncProgressChanged(object sender, AudioSyncProgressChangedEventArgs e)
        {
            _dispatcherService.BeginInvokeIfNecessary(() =>
            {
                // Progress that arrives with no open dialog is dropped.
                if (_audioSynchronizerProgressDialog == null) return;
                var progressDialogViewModel = _audioSynchronizerProgressDialog.ViewModel as ProgressDialogViewModel;
                progressDialogViewModel.TaskbarState = TaskbarItemProgressState.Normal;
                // Dividing by 100.0 turns the progress value into the taskbar fraction; for
                // example, 45 becomes 0.45.
                progressDialogViewModel.TaskbarProgress = e.Progress / 100.0;
                progressDialogViewModel.Progress = e.Progress;
            }, DispatcherPriority.Normal);
        }

        private void OnAudioSyncFinished(object sender, AudioSyncFinishedEventArgs e)
        {
            _dispatcherService.BeginInvokeIfNecessary(() =>
            {
                // If no dialog is open, the finish event is dropped, including its analytics and
                // error display.
                if (_audioSynchronizerProgressDialog == null) return;

                // Setting true closes the modal dialog so ShowDialog returns true and no cancel is
                // sent; an existing result is kept as it is.
                if (_audioSynchronizerProgressDialog.DialogResult == null)
                {
                    _audioSynchronizerProgressDialog.DialogResult = true;
                }

                // Success and user cancel are normal endings; every other status is tracked as a
                // failure and shown to the user.
                if (e.Status != AudioSyncFinishedStatus.Success &&
                    e.Status != AudioSyncFinishedStatus.UserCancelled)
                {
                    _audioSynchronizerAnalyticsEventTracker.TrackAudioSyncMediaFailed();

                    _audioSynchronizerErrorDisplayer.DisplayAudioSynchronizerErrorMessage(e.Status);
                }
            }, DispatcherPriority.Normal);
        }

        private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
        {
            // The gate's answer may change with the selection, so observers are told to read
            // CanSyncAudio again.
            OnPropertyChanged(nameof(CanSyncAudio));
        }

        private void SyncAudio()
        {
            _audioSynchronizerGate.SyncAudio();
            // This runs only after SyncAudio returns, so the initiated event is not tracked if
            // that call throws.
            _audioSynchronizerAnalyticsEventTracker.TrackAudioSyncMediaInitiated();
        }
    }
}
