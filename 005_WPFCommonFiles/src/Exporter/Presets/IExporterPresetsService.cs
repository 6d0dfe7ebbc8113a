/*
 * Export presets. The service holds default and user lists, creates a preset from a file type and
 * loads the last custom preset. It looks presets up by registry name, and saves, deletes or
 * reloads them by name. It also checks whether a preset exists on disk or has a file path that is
 * too long. PresetsChangedCallback receives the affected preset.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Exporter.Presets
{
    public delegate void PresetsChangedCallback(ExporterPreset preset);

    public interface IExporterPresetsService
    {
        List<ExporterPreset> DefaultPresets { get; }
        List<ExporterPreset> UserPresets { get; }
        ExporterPreset CreatePresetFrom(FileTypeItem fileType);
        ExporterPreset LoadLastTimeCustomPreset();
        ExporterPreset GetPresetFromRegistryPresetName(string name);
        void SavePreset(ExporterPreset preset);
        bool IsPresetFilepathTooLong(string presetName);
        bool DoesPresetExistOnDisk(string presetName);
        void SaveCurrentSettings(FileTypeItem fileType);
        void DeletePreset(string presetName);
        void InitializeExistingPresets();
        string GetPresetFilePath(string presetName);
        void ReloadUserPreset(string presetName);
    }
}
