/*
 * Keeps the batch dialog's last output folder and preset name under an Exporter subkey of the
 * editor registry key passed in. Load and Save both open that subkey through CreateExporterKey, so
 * they read and write the same two values. Load replaces a folder that no longer exists with the
 * documents path.
 */
using System.IO;
using SystemInterface.Microsoft.Win32;
using WPFCommonFiles.Exporter.Presets;
using WPFSharedFiles;

namespace WPFCommonFiles.Batch
{
    public class BatchDialogConfig
    {
        public string LastUsedOutputFolder { get; set; }

        public string LastUsedPreset { get; set; }

        public ExporterPreset LastUsedExporterPreset { get; set; }

        public void Load(IRegistryKey editorKey)
        {
            IRegistryKey exporterKey = CreateExporterKey(editorKey);
            LastUsedOutputFolder = exporterKey.GetValue("BatchLastUsedOutputFolder", string.Empty).ToString();
            // A missing value reads as an empty string, which also fails Directory.Exists, so a
            // first run also falls back to the documents path.
            if (!Directory.Exists(LastUsedOutputFolder))
            {
                LastUsedOutputFolder = ProgramInfo.GetCamtasiaDocumentsPath();
            }
            // The preset name is taken as stored, with no check that such a preset exists.
            LastUsedPreset = exporterKey.GetValue("BatchLastUsedPreset", string.Empty).ToString();
        }

        public void Save(IRegistryKey editorKey)
        {
            IRegistryKey exporterKey = CreateExporterKey(editorKey);
            exporterKey.SetValue("BatchLastUsedOutputFolder", LastUsedOutputFolder);
            exporterKey.SetValue("BatchLastUsedPreset", LastUsedPreset);
        }

        private IRegistryKey CreateExporterKey(IRegistryKey editorKey)
        {
            return editorKey.CreateSubKey("Exporter");
        }

    }
}
