/*
 * Imports a preset folder into the user's preset root by copying it over recursively. When user
 * presets already exist, the user is asked through the conflict resolver with the main window as
 * owner; declining ends the import with false and nothing copied. After copying, the mediator
 * announces the change and progress reports completion. Files already at the destination are
 * overwritten, and destination files with no counterpart in the source are kept.
 */
using System.IO;
using System.Threading.Tasks;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.WindowWrappers;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Presets
{
    public class PresetImporter : IPresetImporter
    {
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IPresetPathProvider _presetPathProvider;
        private readonly IWindowOwnerResolver _windowOwnerResolver;
        private readonly IPresetMediator _presetMediator;

        public PresetImporter(IFile file,
                              IDirectory directory,
                              IPresetPathProvider presetPathProvider,
                              IWindowOwnerResolverProvider windowOwnerResolverProvider,
                              IPresetMediator presetMediator)
        {
            _file = file ?? throw new System.ArgumentNullException(nameof(file));
            _directory = directory ?? throw new System.ArgumentNullException(nameof(directory));
            _presetPathProvider = presetPathProvider ?? throw new System.ArgumentNullException(nameof(presetPathProvider));

            if (windowOwnerResolverProvider == null)
            {
                throw new System.ArgumentNullException(nameof(windowOwnerResolverProvider));
            }

            // The main-window resolver is fetched once, at construction, and reused for every
            // prompt.
            _windowOwnerResolver = windowOwnerResolverProvider.GetMainWindowResolver();
            _presetMediator = presetMediator ?? throw new System.ArgumentNullException(nameof(presetMediator));
        }

        public async Task<bool> ImportAsync(string folder, IImportConflictResolver importConflictResolver, System.IProgress<double> progress)
        {
            if (_presetPathProvider.HasUserPresetFiles() &&
                !importConflictResolver.PromptForReplacingContent(Resources.IDS_Import_Presets_Conflict_Prompt, _windowOwnerResolver))
            {
                return false;
            }

            // Creates the root so the first copy has a target folder even when no presets existed
            // yet.
            _directory.CreateDirectory(_presetPathProvider.RootFolder);
            await CopyAsync(folder, _presetPathProvider.RootFolder);

            _presetMediator.NotifyUserPresetsChanged();
            // Progress gets a single report, the value 1, only after all copying and the change
            // notification are done.
            progress.Report(1);

            return true;
        }

        private async Task CopyAsync(string sourceFolder, string destinationFolder)
        {
            foreach (string srcSubFile in _directory.GetFiles(sourceFolder))
            {
                string fileName = Path.GetFileName(srcSubFile);
                var dstSubFile = Path.Combine(destinationFolder, fileName);
                // Uses the overwrite overload only when the target file already exists; a new file
                // is copied with the plain overload.
                if (_file.Exists(dstSubFile))
                {
                    await _file.CopyAsync(srcSubFile, dstSubFile, true);
                }
                else
                {
                    await _file.CopyAsync(srcSubFile, dstSubFile);
                }
            }

            foreach (string sourceSubFolder in _directory.GetDirectories(sourceFolder))
            {
                // GetFileName returns the last path segment, which here is the subfolder's own
                // name.
                string fileName = Path.GetFileName(sourceSubFolder);
                var destinationSubFolder = Path.Combine(destinationFolder, fileName);
                // The destination subfolder is created before recursing, so its files have a
                // folder to land in.
                _directory.CreateDirectory(destinationSubFolder);
                await CopyAsync(sourceSubFolder, destinationSubFolder);
            }
        }
    }
}
