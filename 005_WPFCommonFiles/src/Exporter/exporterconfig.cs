/*
 * Persists three exporter preferences under an "Exporter" subkey of the given editor key. Load and
 * Save each get that subkey through CreateExporterKey, then read or write the same three value
 * names.
 */
using SystemInterface.Microsoft.Win32;
using System;

namespace WPFCommonFiles.Exporter
{
    public class ExporterConfig : IExporterConfig
    {
        public string MRUExportFolder { get; set; }
        public bool ShowAdvancedSettings { get; set; }
        public string LastUsedPreset { get; set; }

        public void Load(IRegistryKey editorKey)
        {
            var exporterConfigKey = CreateExporterKey(editorKey);
            // Missing values fall back to an empty string.
            this.MRUExportFolder = exporterConfigKey.GetValue("MRUExportFolder", string.Empty).ToString();
            // The flag is stored as an integer, and any value above zero reads as true, which
            // matches the 1 or 0 written by Save.
            this.ShowAdvancedSettings = Convert.ToInt32(exporterConfigKey.GetValue("ShowAdvancedSettings", 0)) > 0;
            this.LastUsedPreset = exporterConfigKey.GetValue("LastUsedPreset", string.Empty).ToString();
        }

        public void Save(IRegistryKey editorKey)
        {
            var exporterConfigKey = CreateExporterKey(editorKey);
            exporterConfigKey.SetValue("MRUExportFolder", this.MRUExportFolder);
            exporterConfigKey.SetValue("ShowAdvancedSettings", this.ShowAdvancedSettings ? 1 : 0);
            exporterConfigKey.SetValue("LastUsedPreset", this.LastUsedPreset);
        }

        private IRegistryKey  CreateExporterKey(IRegistryKey editorKey)
        {
            return editorKey.CreateSubKey("Exporter");
        }
    }
}
