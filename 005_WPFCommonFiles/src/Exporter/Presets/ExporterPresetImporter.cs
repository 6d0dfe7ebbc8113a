/*
 * Imports a preset file by copying it into the user-preset folder under its own file name. If a
 * loaded user preset already has that name, the user is asked before it is replaced. The copied
 * preset is then reloaded from disk, and the import counts as a success only if the preset made it
 * into the user list. The constructor resolves the main-window owner once, so every prompt uses
 * the same owner.
 */
using SharedManagedTypes.IOHelpers;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.WindowWrappers;
using WPFElementsRes.Properties;
using SystemInterface.IO;

namespace WPFCommonFiles.Exporter.Presets
{
    public class ExporterPresetImporter : IExporterPresetImporter
    {
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IExporterPresetsService _exporterPresetsService;
        private readonly IWindowOwnerResolver _windowOwnerResolver;

        public ExporterPresetImporter(IDirectory directory, IFile file, IExporterPresetsService exporterPresetsService, IWindowOwnerResolverProvider windowOwnerResolverProvider)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));

            if (windowOwnerResolverProvider == null) throw new ArgumentNullException(nameof(windowOwnerResolverProvider));
            // The owner resolver is read from the provider once here and then reused for each
            // prompt.
            _windowOwnerResolver = windowOwnerResolverProvider.GetMainWindowResolver();
        }

        /// <summary>
        /// Progress goes straight to 1 after the copy attempt, whether the import succeeded or was
        /// declined.
        /// </summary>
        public async Task<bool> ImportAsync(string filepath, IImportConflictResolver importConflictResolver, IProgress<double> progress)
        {
            var result = await CopyAsync(filepath, importConflictResolver);
            progress.Report(1);
            return result;
        }

        private async Task<bool> CopyAsync(string fileToCopy, IImportConflictResolver importConflictResolver)
        {
            // The preset name is the file name without its extension, so "D:\exports\Web.json"
            // becomes "Web".
            var presetName = Path.GetFileNameWithoutExtension(fileToCopy);
            // The user is only prompted on a name clash. If they decline, the method returns false
            // before anything on disk changes.
            if (_exporterPresetsService.UserPresets.Where(p => p.DisplayName == presetName).Any()
                && !importConflictResolver.PromptForReplacingContent(
                    string.Format(Resources.IDS_Exporter_Preset_Already_Exists, presetName), _windowOwnerResolver))
            {
                return false;
            }

            // The folder is created first so that the copy always has a target directory.
            _directory.CreateDirectory(ExporterPresetsService.UserPresetFolder());
            // The copy overwrites any existing file with the same name, because the user has
            // either confirmed the replacement or there was no loaded preset by that name.
            await _file.CopyAsync(fileToCopy, _exporterPresetsService.GetPresetFilePath(presetName), true);
            // The reload runs the service's version check, load and validation. A copied file with
            // no readable version, or one that cannot be read, may be deleted during this step.
            _exporterPresetsService.ReloadUserPreset(presetName);
            // Returns false when the reload rejected the file. In that case the preset is not in
            // the list, even though the copy succeeded.
            return _exporterPresetsService.UserPresets.Any(preset => preset.DisplayName == presetName);
        }
    }
}
