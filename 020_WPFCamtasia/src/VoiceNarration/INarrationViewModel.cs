/*
 * Voice narration view model: commands to toggle recording and to generate audio or a script,
 * events around a narration process, the recording state, volume monitoring and audio device
 * setup.
 */
using System;
using System.Windows.Input;

namespace WPFCamtasia.VoiceNarration
{
    public interface INarrationViewModel
    {
        ICommand ToggleIsRecordingCommand { get; }
        ICommand GenerateAudioCommand { get; }
        ICommand GenerateScriptCommand { get; }
        event EventHandler NarrationProcessStarted;
        event EventHandler NarrationProcessEnded;
        bool IsRecording { get; }

        /// <summary>
        /// A direct check beside ToggleIsRecordingCommand, callable without going through ICommand.
        /// </summary>
        bool CanToggleIsRecording();
        void StopRecording();
        void ControlVolumeMonitor(bool enable);
        void InitializeAudioDevices();
    }
}
