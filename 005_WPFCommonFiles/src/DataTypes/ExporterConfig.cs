/*
 * Keeps the most recently used export folder in an "Exporter" subkey of the given editor registry
 * key, and creates that subkey on load or save when it is absent.
 */
using SystemInterface.Microsoft.Win32;


namespace WPFCommonFiles.DataTypes
{
    public class ExporterConfig
    {
        public string MRUExportFolder { get; set; }

        public void LoadExporterConfig(IRegistryKey editorKey)
        {
            var exporterKey = editorKey.OpenSubKey("Exporter", true);
            if (exporterKey == null)
            {
                exporterKey = editorKey.CreateSubKey("Exporter");
            }

            // A missing value loads as an empty string.
            MRUExportFolder = (exporterKey.GetValue("MRUExportFolder", string.Empty)).ToString();
        }

        public void SaveExporterConfig(IRegistryKey editorKey)
        {
            var exporterKey = editorKey.OpenSubKey("Exporter", true);
            if (exporterKey == null)
            {
                exporterKey = editorKey.CreateSubKey("Exporter");
            }

            exporterKey.SetValue("MRUExportFolder", MRUExportFolder);
        }
   }
}
