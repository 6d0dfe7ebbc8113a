/*
 * Export preferences (last export folder, advanced-settings visibility and last used preset),
 * loaded from and saved to a given registry key.
 */
using SystemInterface.Microsoft.Win32;

namespace WPFCommonFiles.Exporter
{
    public interface IExporterConfig
    {
        string MRUExportFolder { get; set; }

        bool ShowAdvancedSettings { get; set; }

        string LastUsedPreset { get; set; }

        void Load(IRegistryKey editorKey);

        void Save(IRegistryKey editorKey);
    }
}
