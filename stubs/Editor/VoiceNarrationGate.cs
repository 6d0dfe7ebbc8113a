// Stand-in for the native engine's voice narration recorder (a device): it has no microphone, so it
// lists no input device and records nothing; it keeps the device, mute, level and script it is told.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InteropDependencies;
using InteropDependencies.VoiceNarration;

namespace Editor
{
    public class VoiceNarrationGate : IVoiceNarrationGate
    {
        private const int MaxMicVolumeLevel = 100;

        public event EventHandler<UpdateVolumeEventArgs> UpdateVolumeEvent;

        public event EventHandler<UpdateVolumeSliderEventArgs> UpdateVolumeSliderEvent;

        public event EventHandler<EventArgs> UpdateDeviceEvent;

        public event EventHandler<UpdateNarrationScriptEventArgs> UpdateScriptEvent;

        public string SelectedAudioDevice { get; private set; } = string.Empty;

        public bool MuteDuringRecording { get; private set; }

        public bool AutoAdjustVolume { get; private set; }

        public int MicVolumeLevel { get; private set; } = MaxMicVolumeLevel;

        public string ScriptText { get; private set; } = string.Empty;

        public bool IsMonitoring { get; private set; }

        public bool IsRecording { get; private set; }

        public IEnumerable<string> LoadAudioDevices() => Array.Empty<string>();

        public void LoadAudioDevices(ObservableCollection<string> devices) => devices.Clear();

        public string GetSelectedAudioDevice() => SelectedAudioDevice;

        public void SetSelectedAudioDevice(string device) => SelectedAudioDevice = device ?? string.Empty;

        public bool GetMuteDuringRecording() => MuteDuringRecording;

        public void SetMuteDuringRecording(bool mute) => MuteDuringRecording = mute;

        public void SetAutoAdjustVolumeEnabled(bool isOn) => AutoAdjustVolume = isOn;

        public int GetCurMicVolumeLevel() => MicVolumeLevel;

        public int GetMaxMicVolumeLevel() => MaxMicVolumeLevel;

        public void SetMicVolumeLevel(int volume) => MicVolumeLevel = Math.Clamp(volume, 0, MaxMicVolumeLevel);

        public void SetScriptText(string scriptText) => ScriptText = scriptText ?? string.Empty;

        public void StartMonitorAudio() => IsMonitoring = true;

        public void StopMonitorAudio() => IsMonitoring = false;

        public void StartRecording() => IsRecording = true;

        public void StopRecordingBehavior() => IsRecording = false;

        public void StopRecordingEngine(bool autoDeleteRecording) => IsRecording = false;
    }
}
