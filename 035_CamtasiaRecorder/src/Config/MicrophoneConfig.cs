/*
 * Loads and saves microphone settings in a Microphone subkey of the recorder's registry path under
 * the current user. The settings are whether to record the microphone and the selected
 * microphone's name.
 */
using System;
using EditionConstantsCS;
using NeverTranslateNS;
using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

namespace CamtasiaRecorder.Config
{
    public class MicrophoneConfig
    {
        public bool RecordMicrophone { get; set; }

        public string SelectedMicrophoneName { get; set; }

        public MicrophoneConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public void Load()
        {
            // The key is created when missing, so a first Load yields microphone recording on and
            // an empty name.
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(MicrophoneRegistryKey))
            {
                // Any positive stored integer reads as true; zero or a negative value reads as
                // false.
                RecordMicrophone = Convert.ToInt32(key.GetValue("ShouldRecordMicrophone", 1)) > 0;
                SelectedMicrophoneName = (string)key.GetValue("SelectedMicrophoneName", string.Empty);
            }
        }

        public void Save()
        {
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(MicrophoneRegistryKey))
            {
                key.SetValue("ShouldRecordMicrophone", RecordMicrophone ? 1 : 0);
                key.SetValue("SelectedMicrophoneName", SelectedMicrophoneName);
            }
        }

        private static string MicrophoneRegistryKey = $"{RegistryKeyPathProvider.RecorderRegKeyPath}{NeverTranslateClass.NeverTranslate("\\Microphone")}";

        private readonly IRegistry _registry;
    }
}
