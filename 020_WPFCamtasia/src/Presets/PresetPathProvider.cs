/*
 * Gives the presets root folder path from the program info gate and reports whether any folder
 * below it, named like the user presets folder, holds any entries.
 */
using InteropDependencies.ApplicationInfo;
using SystemInterface.IO;
using System;
using System.IO;
using System.Linq;

namespace WPFCamtasia.Presets
{
    public class PresetPathProvider : IPresetPathProvider
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDirectory _directory;

        public PresetPathProvider(IProgramInfoGate programInfoGate, IDirectory directory)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        /// <inheritdoc />
        public string RootFolder => _programInfoGate.GetPresetsRootFolderPath();

        /// <inheritdoc />
        public bool HasUserPresetFiles()
        {
            // Walks subdirectories at every depth under RootFolder and keeps those whose last path
            // segment equals the user folder name, compared exactly and case-sensitively with ==.
            // It returns true at the first such folder with any file or subfolder; an empty
            // matching folder does not count.
            return _directory
                .GetDirectories(RootFolder, NeverTranslateNS.NeverTranslateClass.NeverTranslate("*"), SearchOption.AllDirectories)
                .Where(d => new DirectoryInfo(d).Name == _programInfoGate.GetPresetsUserFolderName())
                .Any(d => _directory.GetFileSystemEntries(d).Any());
        }
    }
}
