/*
 * Loads and saves camera settings in a Camera subkey of the recorder's registry path under the
 * current user. The settings are whether to record the camera and the selected camera's name and
 * id. Until Load runs, the properties hold their type defaults (false and null), not the stored
 * values.
 */
using System;
using EditionConstantsCS;
using NeverTranslateNS;
using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

namespace CamtasiaRecorder.Config
{
    public class CameraConfig
    {
        public bool RecordCamera { get; set; }

        public string SelectedCameraName { get; set; }

        public string SelectedCameraId { get; set; }

        public CameraConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public void Load()
        {
            // CreateSubKey opens the key or creates it when missing, so a first Load gets the
            // defaults: camera recording on, with an empty name and id.
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(CameraRegistryKey))
            {
                // Stored as an integer. Any positive value reads as true; zero or a negative value
                // reads as false.
                RecordCamera = Convert.ToInt32(key.GetValue("ShouldRecordCamera", 1)) > 0;
                SelectedCameraName = (string)key.GetValue("SelectedCameraName", string.Empty);
                SelectedCameraId = (string)key.GetValue("SelectedCameraId", string.Empty);
            }
        }

        public void Save()
        {
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(CameraRegistryKey))
            {
                // Booleans are written as 1 or 0, which Load reads back through the same
                // positive-is-true rule.
                key.SetValue("ShouldRecordCamera", RecordCamera ? 1 : 0);
                key.SetValue("SelectedCameraName", SelectedCameraName);
                key.SetValue("SelectedCameraId", SelectedCameraId);
            }
        }

        private static string CameraRegistryKey = $"{RegistryKeyPathProvider.RecorderRegKeyPath}{NeverTranslateClass.NeverTranslate("\\Camera")}";

        private readonly IRegistry _registry;
    }
}
