using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InteropDependencies.VoiceNarration
{
    /// <summary>
    /// Gate to the engine's voice narration recorder: the microphone, its level and the recording.
    /// </summary>
    public interface IVoiceNarrationGate
    {
        event EventHandler<UpdateVolumeEventArgs> UpdateVolumeEvent;

        event EventHandler<UpdateVolumeSliderEventArgs> UpdateVolumeSliderEvent;

        event EventHandler<EventArgs> UpdateDeviceEvent;

        event EventHandler<UpdateNarrationScriptEventArgs> UpdateScriptEvent;

        /// <summary>
        /// Returns the names of the audio input devices.
        /// </summary>
        IEnumerable<string> LoadAudioDevices();

        /// <summary>
        /// Fills <paramref name="devices"/> with the names of the audio input devices.
        /// </summary>
        void LoadAudioDevices(ObservableCollection<string> devices);

        string GetSelectedAudioDevice();

        void SetSelectedAudioDevice(string device);

        bool GetMuteDuringRecording();

        void SetMuteDuringRecording(bool mute);

        void SetAutoAdjustVolumeEnabled(bool isOn);

        int GetCurMicVolumeLevel();

        int GetMaxMicVolumeLevel();

        void SetMicVolumeLevel(int volume);

        void SetScriptText(string scriptText);

        void StartMonitorAudio();

        void StopMonitorAudio();

        void StartRecording();

        /// <summary>
        /// Stops recording as the user asked, leaving the engine to finish the file.
        /// </summary>
        void StopRecordingBehavior();

        void StopRecordingEngine(bool autoDeleteRecording);
    }
}
