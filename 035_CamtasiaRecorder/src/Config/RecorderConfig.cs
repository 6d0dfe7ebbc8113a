/*
 * Top-level recorder settings kept in the registry: a bridge flag, a system-audio flag and a mask
 * delay in milliseconds. It also owns the microphone, camera and screen sections. Load and Save
 * handle the top-level values first, then each section in the order microphone, camera, screen.
 * One call on this class therefore covers every settings key.
 */
using System;
using EditionConstantsCS;
using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

namespace CamtasiaRecorder.Config
{
    public class RecorderConfig : IRecorderConfig
    {
        public bool IsBridgeEnabled { get; set; }

        public bool RecordSystemAudio { get; set; }

        public int DelayMSAfterMask { get; set; }

        public MicrophoneConfig MicrophoneConfig { get; set; }

        public CameraConfig CameraConfig { get; set; }

        public ScreenConfig ScreenConfig { get; set; }

        public bool HiddenMode { get; set; }

        public RecorderConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            // All sections share the same registry object as this class. Because the section
            // properties have public setters, replacing a section changes what Load and Save
            // reach.
            MicrophoneConfig = new MicrophoneConfig(registry);
            CameraConfig = new CameraConfig(registry);
            ScreenConfig = new ScreenConfig(registry);
        }

        public void Load()
        {
            string keyPath = RegistryKeyPathProvider.RecorderRegKeyPath;
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(keyPath))
            {
                // Missing values default to bridge enabled, system audio recorded and a 200 ms
                // delay. A flag is true for any positive stored integer.
                IsBridgeEnabled = Convert.ToInt32(key.GetValue("IsBridgeEnabled", 1)) > 0;
                RecordSystemAudio = Convert.ToInt32(key.GetValue("ShouldRecordSystemAudio", 1)) > 0;
                // Read as a raw integer with no range check, so a stored zero or negative value
                // passes through as is.
                DelayMSAfterMask = Convert.ToInt32(key.GetValue("DelayMSAfterMask", 200));
            }

            MicrophoneConfig.Load();
            CameraConfig.Load();
            ScreenConfig.Load();
        }

        public void Save()
        {
            string keyPath = RegistryKeyPathProvider.RecorderRegKeyPath;
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue("IsBridgeEnabled", IsBridgeEnabled ? 1 : 0);
                key.SetValue("ShouldRecordSystemAudio", RecordSystemAudio ? 1 : 0);
                key.SetValue("DelayMSAfterMask", DelayMSAfterMask);
            }

            MicrophoneConfig.Save();
            CameraConfig.Save();
            ScreenConfig.Save();
        }

        private readonly IRegistry _registry;
    }
}
