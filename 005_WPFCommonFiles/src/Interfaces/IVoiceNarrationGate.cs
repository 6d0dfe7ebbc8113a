/*
 * Defines voice narration recording: listing and choosing a device, mute and auto-volume settings,
 * and the microphone level. It starts and stops recording and audio monitoring. Events push
 * volume, slider, device and script updates back to the UI.
 */
using System;
using System.Collections.ObjectModel;

namespace WPFCommonFiles.Interfaces
{
    public interface IVoiceNarrationGate
    {
        void LoadAudioDevices(ObservableCollection<string> devices);
        void SetSelectedAudioDevice(string device);
        string GetSelectedAudioDevice();
        void SetMuteDuringRecording(bool mute);
        bool GetMuteDuringRecording();
        void SetAutoAdjustVolumeEnabled(bool isOn);
        bool GetAutoAdjustVolumeEnabled();
        void SetMicVolumeLevel(int volume);
        int GetCurMicVolumeLevel();
        int GetMaxMicVolumeLevel();
        void StartRecording();
        /// <summary>
        /// Stopping takes two calls, one for the behavior and one for the engine; only the engine
        /// call takes the flag to delete the recording.
        /// </summary>
        void StopRecordingBehavior();
        void StopRecordingEngine(bool autoDeleteRecording);
        void StopMonitorAudio();
        void StartMonitorAudio();
        void SetScriptText(string strScriptText);

        event EventHandler<UpdateVolumeEventArgs> UpdateVolumeEvent;
        event EventHandler<UpdateVolumeSliderEventArgs> UpdateVolumeSliderEvent;
        event EventHandler<EventArgs> UpdateDeviceEvent;
        event EventHandler<UpdateNarrationScriptEventArgs> UpdateScriptEvent;
    }
}
