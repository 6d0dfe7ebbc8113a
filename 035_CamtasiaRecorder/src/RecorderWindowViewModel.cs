/*
 * Runs one recording session for the recorder window. Initialize attaches DelegateCommands to the
 * shared composite commands, each gated on RecorderState and re-evaluated when that state changes.
 * Starting creates a temp Trec file, records its folder for crash recovery, starts the engine and
 * opens the recording window. Stopping closes that window, asks the picked file name rule for a
 * name, then saves the temp file under it or deletes it. Hidden mode, kept in the recorder config,
 * decides whether the recording window is shown. Initialize must run once after construction,
 * before any of these commands can execute.
 */
using System;
using System.IO;
using System.Windows;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.RecordingUI;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;

namespace CamtasiaRecorder
{
    /// <summary>
    /// Backs the recorder window: starts, pauses, resumes and stops a recording, then names the
    /// finished recording and hands it to the file manager, which saves it and opens the editor.
    /// While a recording runs the recording window shows it, unless the recorder is hidden.
    /// </summary>
    public class RecorderWindowViewModel : BindableBase
    {
        private readonly IRecorder _recorder;
        private readonly ITempTrecFile _tempTrecFile;
        private readonly ICrashRecoveryState _crashRecoveryState;
        private readonly IRecorderFileNameRulePicker _fileNameRulePicker;
        private readonly IRecordingFileManager _recordingFileManager;
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;
        private readonly IEventAggregator _eventAggregator;
        private readonly RecorderOptions _recorderOptions;
        private readonly SDKErrorHandler _sdkErrorHandler;
        private readonly IRecordingWindowDisplayer _recordingWindowDisplayer;
        private readonly IRecorderConfig _recorderConfig;

        /// <summary>
        /// A null dependency throws ArgumentNullException; nothing is subscribed or registered
        /// until Initialize runs.
        /// </summary>
        public RecorderWindowViewModel(IRecorder recorder, IRecorderCommands recorderCommands, RecorderState recorderState,
            ITempTrecFile tempTrecFile, ICrashRecoveryState crashRecoveryState, IRecorderFileNameRulePicker fileNameRulePicker,
            IRecordingFileManager recordingFileManager, IRecorderDialogDisplayer recorderDialogDisplayer,
            IEventAggregator eventAggregator, RecorderOptions recorderOptions, SDKErrorHandler sdkErrorHandler,
            IRecordingWindowDisplayer recordingWindowDisplayer, IRecorderConfig recorderConfig)
        {
            _recordingWindowDisplayer = recordingWindowDisplayer ?? throw new ArgumentNullException(nameof(recordingWindowDisplayer));
            _recorderConfig = recorderConfig ?? throw new ArgumentNullException(nameof(recorderConfig));
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            // Exposed as properties, so the window can bind to the commands and the state.
            RecorderCommands = recorderCommands ?? throw new ArgumentNullException(nameof(recorderCommands));
            RecorderState = recorderState ?? throw new ArgumentNullException(nameof(recorderState));
            _tempTrecFile = tempTrecFile ?? throw new ArgumentNullException(nameof(tempTrecFile));
            _crashRecoveryState = crashRecoveryState ?? throw new ArgumentNullException(nameof(crashRecoveryState));
            _fileNameRulePicker = fileNameRulePicker ?? throw new ArgumentNullException(nameof(fileNameRulePicker));
            _recordingFileManager = recordingFileManager ?? throw new ArgumentNullException(nameof(recordingFileManager));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
            _sdkErrorHandler = sdkErrorHandler ?? throw new ArgumentNullException(nameof(sdkErrorHandler));
        }

        public IRecorderCommands RecorderCommands { get; }

        public RecorderState RecorderState { get; }

        /// <summary>
        /// Joins the recording commands to the shared composite commands, so the buttons, the hot
        /// keys and the command line all run them.
        /// </summary>
        public void Initialize()
        {
            // Routes every engine error to SDKErrorHandler; both are singletons, so the
            // subscription lasts for the app.
            _recorder.SDKErrorRaised += (sender, e) => _sdkErrorHandler.HandleSDKError(e);
            Register(RecorderCommands.StartRecordingCommand, StartRecording, () => !RecorderState.InRecording);
            Register(RecorderCommands.StopRecordingCommand, StopRecording, () => RecorderState.InRecording);
            // Pause is enabled only in Recording and Resume only in Paused, so the two are never
            // enabled together.
            Register(RecorderCommands.PauseRecordingCommand, PauseRecording, () => RecorderState.RecordingState == RecordingState.Recording);
            Register(RecorderCommands.ResumeRecordingCommand, ResumeRecording, () => RecorderState.RecordingState == RecordingState.Paused);
            // Always enabled; ToggleRecordingState calls the private methods directly, so their
            // CanExecute gates are not checked.
            Register(RecorderCommands.ToggleRecordingStateCommand, ToggleRecordingState, () => true);
            // Like every command built by Register, this one is re-evaluated only when
            // RecordingState changes, even though it reads InRecording.
            Register(RecorderCommands.AddMarkerCommand, _recorder.AddMarkerToRecording, () => RecorderState.InRecording);
            // Blocked while recording, so this command cannot close the recorder during a
            // recording.
            Register(RecorderCommands.ExitRecorderCommand, () => _eventAggregator.GetEvent<CloseRecorderEvent>().Publish(), () => !RecorderState.InRecording);
            // Sets the output folder option in memory only; nothing is written to the registry
            // here. A null or empty path, or a running recording, disables the command, and it
            // re-evaluates when InRecording changes.
            RecorderCommands.SetOutputPathCommand.RegisterCommand(new DelegateCommand<string>(
                    path => _recorderOptions.Get<string>(OptionIds.DefaultOutputFolder).Value = path,
                    path => !string.IsNullOrEmpty(path) && !RecorderState.InRecording)
                .ObservesProperty(() => RecorderState.InRecording));
            // Has no CanExecute gate, so hidden mode can change at any time, even during a
            // recording.
            RecorderCommands.SetHiddenMode.RegisterCommand(new DelegateCommand<bool?>(SetHiddenMode));
        }

        /// <summary>
        /// Hidden mode lasts for the session: the recorder window is hidden until it is left.
        /// </summary>
        private void SetHiddenMode(bool? hidden)
        {
            // Null counts as false, so a null argument leaves hidden mode and shows the window.
            _recorderConfig.HiddenMode = hidden == true;
            if (_recorderConfig.HiddenMode)
            {
                _eventAggregator.GetEvent<HideRecorderWindowEvent>().Publish();
            }
            else
            {
                _eventAggregator.GetEvent<ShowRecorderWindowEvent>().Publish();
            }
        }

        /// <summary>
        /// The recording window may close only when no recording runs.
        /// </summary>
        public bool HandleRecordingWindowClosing()
        {
            // Returning false tells the caller to cancel the close.
            return !RecorderState.InRecording;
        }

        private void Register(Prism.Commands.CompositeCommand command, Action execute, Func<bool> canExecute)
        {
            // ObservesProperty re-queries CanExecute whenever RecorderState raises PropertyChanged
            // for RecordingState, so buttons and hot keys follow the state without manual
            // RaiseCanExecuteChanged calls.
            command.RegisterCommand(new DelegateCommand(execute, canExecute).ObservesProperty(() => RecorderState.RecordingState));
        }

        private void ToggleRecordingState()
        {
            switch (RecorderState.RecordingState)
            {
                case RecordingState.NotRecording:
                    StartRecording();
                    break;
                case RecordingState.Recording:
                    PauseRecording();
                    break;
                // Paused and any other state lead to a resume; for example, a toggle from Paused
                // calls ResumeRecording.
                default:
                    ResumeRecording();
                    break;
            }
        }

        /// <summary>
        /// The temp folder is marked for crash recovery before the recorder writes to it.
        /// </summary>
        private void StartRecording()
        {
            // Runs first so that CurrentTempTrecFolder names the new folder when it is read next.
            _tempTrecFile.CreateTempTrecFile();
            _crashRecoveryState.SetRecoveryLocation(_tempTrecFile.CurrentTempTrecFolder);
            _recorder.StartRecording(false);
            // The state is set without any result from the engine, since StartRecording returns
            // nothing.
            RecorderState.RecordingState = RecordingState.Recording;
            // Published after the state change, so subscribers already see Recording.
            _eventAggregator.GetEvent<StartRecordingEvent>().Publish();
            // The window is always created, even in hidden mode; only showing it depends on
            // HiddenMode, and StopRecording closes it either way.
            _recordingWindowDisplayer.CreateRecordingWindow(this);
            if (!_recorderConfig.HiddenMode)
            {
                _recordingWindowDisplayer.ShowRecordingWindow(WindowState.Normal);
            }
        }

        private void PauseRecording()
        {
            // If the engine refuses, the state stays Recording and Pause stays enabled.
            if (_recorder.PauseRecording())
            {
                RecorderState.RecordingState = RecordingState.Paused;
            }
        }

        private void ResumeRecording()
        {
            // The same holds for resume: a refusal leaves the state at Paused.
            if (_recorder.ResumeRecording())
            {
                RecorderState.RecordingState = RecordingState.Recording;
            }
        }

        /// <summary>
        /// An empty name means the user cancelled saving, and the recording is discarded.
        /// </summary>
        private void StopRecording()
        {
            _recorder.StopRecording();
            // Set before the name is picked, so the commands re-evaluate against NotRecording
            // while a name is being chosen.
            RecorderState.RecordingState = RecordingState.NotRecording;
            _eventAggregator.GetEvent<StopRecordingEvent>().Publish();
            _recordingWindowDisplayer.CloseRecordingWindow();

            // The name is asked for only after the engine has stopped and the recording window has
            // closed.
            var fileName = _fileNameRulePicker.GetPicker().CreateFileName();
            if (string.IsNullOrEmpty(fileName))
            {
                _recordingFileManager.DeleteTemporaryRecording();
                return;
            }

            try
            {
                // Saves the temp file created at start; this class does not change
                // CurrentTempTrecFile between start and stop.
                _recordingFileManager.SaveRecording(_tempTrecFile.CurrentTempTrecFile, fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only file and access errors are shown to the user; any other exception
                // propagates out of the command.
                _recorderDialogDisplayer.ShowRecordingFileSaveError(ex.Message);
            }
        }
    }
}
