/*
 * Copies the user's preset tree to a chosen destination folder, recursing through subfolders. Any
 * subfolder named like the presets defaults folder is left out. ExportAsync wraps the preset root
 * and the destination in directory-info objects and passes them to the recursive CopyAsync.
 * CopyAsync copies a folder's files one at a time, then descends into its subfolders.
 */
using System.IO;
using System.Threading.Tasks;
using InteropDependencies.ApplicationInfo;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;

namespace WPFCamtasia.Presets
{
    public class PresetExporter : IPresetExporter
    {
        private readonly IDirectory _directory;
        private readonly IDirectoryInfoFactory _directoryInfoFactory;
        private readonly IFile _file;
        private readonly IPresetPathProvider _presetPathProvider;
        private readonly IProgramInfoGate _programInfoGate;

        public PresetExporter(IDirectory directory, IDirectoryInfoFactory directoryInfoFactory, IFile file,
                              IPresetPathProvider presetPathProvider, IProgramInfoGate programInfoGate)
        {
            _directory = directory ?? throw new System.ArgumentNullException(nameof(directory));
            _directoryInfoFactory = directoryInfoFactory ?? throw new System.ArgumentNullException(nameof(directoryInfoFactory));
            _file = file ?? throw new System.ArgumentNullException(nameof(file));
            _programInfoGate = programInfoGate ?? throw new System.ArgumentNullException(nameof(programInfoGate));
            _presetPathProvider = presetPathProvider ?? throw new System.ArgumentNullException(nameof(presetPathProvider));
        }

        public async Task ExportAsync(string destination)
        {
            await CopyAsync(_directoryInfoFactory.Create(_presetPathProvider.RootFolder), _directoryInfoFactory.Create(destination));
        }

        private async Task CopyAsync(IDirectoryInfo source, IDirectoryInfo destination)
        {
            // Ensures the destination exists before the first file copy; for subfolders,
            // CreateSubdirectory has already made it.
            _directory.CreateDirectory(destination.FullName);

            foreach (IFileInfo fileInfo in source.GetFiles())
            {
                // Files keep their names, and each copy is awaited before the next one starts.
                await _file.CopyAsync(fileInfo.FullName, Path.Combine(destination.FullName, fileInfo.Name));
            }

            foreach (IDirectoryInfo sourceSubDirectoryInfo in source.GetDirectories())
            {
                // The name check applies at every depth, so a nested folder with the defaults
                // folder name is skipped along with everything under it. The name is fetched again
                // for each subfolder.
                if (sourceSubDirectoryInfo.Name != _programInfoGate.GetPresetsDefaultsFolderName())
                {
                    var destinationSubDirectoryInfo = destination.CreateSubdirectory(sourceSubDirectoryInfo.Name);
                    await CopyAsync(sourceSubDirectoryInfo, destinationSubDirectoryInfo);
                }
            }
        }
    }
}
