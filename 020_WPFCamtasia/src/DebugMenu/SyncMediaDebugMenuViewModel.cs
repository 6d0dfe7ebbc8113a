/*
 * Exposes three commands for a debug menu. Each command has the injected audio sync error
 * displayer show the message for one fixed finished status. This lets each error dialog be raised
 * on demand without running a real sync. The displayer is required, and the constructor rejects
 * null.
 */
using System;
using System.Windows.Input;
using InteropDependencies.AudioSynchronizer;
using WPFCommonFiles.AudioSynchronizer;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.DebugMenu
{
    public class SyncMediaDebugMenuViewModel : ISyncMediaDebugMenuViewModel
    {
        private readonly IAudioSynchronizerErrorDisplayer _audioSynchronizerErrorDisplayer;

        public SyncMediaDebugMenuViewModel(IAudioSynchronizerErrorDisplayer audioSynchronizerErrorDisplayer)
        {
            _audioSynchronizerErrorDisplayer =
                audioSynchronizerErrorDisplayer ?? throw new ArgumentNullException(nameof(audioSynchronizerErrorDisplayer));

            // The commands are built once here and exposed through get-only properties, so
            // bindings always see the same instances.
            ShowMatchFailedErrorCommand = new ActionCommand(ShowMatchFailedError);
            ShowNegativeStartTimeErrorCommand = new ActionCommand(showNegativeStartTimeError);
            ShowGenericFailedErrorCommand = new ActionCommand(showGenericFailedError);
        }

        private void ShowMatchFailedError()
        {
            _audioSynchronizerErrorDisplayer.DisplayAudioSynchronizerErrorMessage(AudioSyncFinishedStatus.AnalysisTimedOut);
        }
        public ICommand ShowMatchFailedErrorCommand { get; }

        private void showNegativeStartTimeError()
        {
            _audioSynchronizerErrorDisplayer.DisplayAudioSynchronizerErrorMessage(AudioSyncFinishedStatus.MatchFailedNegativeStartTimeNotAllowed);
        }
        public ICommand ShowNegativeStartTimeErrorCommand { get; }

        private void showGenericFailedError()
        {
            _audioSynchronizerErrorDisplayer.DisplayAudioSynchronizerErrorMessage(AudioSyncFinishedStatus.FinishedWithError);
        }
        public ICommand ShowGenericFailedErrorCommand { get; }
    }
}
