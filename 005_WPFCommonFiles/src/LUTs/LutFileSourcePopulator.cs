/*
 * Builds the list of .cube lookup-table files offered for selection, scanning a bundled add-on
 * folder and a user folder that both come from the program-info gate. Each file becomes a
 * LUTFileSource that pairs its full path with a display name. Bundled files get their display name
 * through DefaultDisplayNameFromDefaultFileName, while user files keep their bare file name.
 * PopulateAll puts the bundled entries first and the user entries after them.
 */
using InteropDependencies.ApplicationInfo;
using System;
using System.Collections.Generic;
using System.IO;
using SystemInterface.IO;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.LUTs
{
    public class LUTFileSourcePopulator : ILUTFileSourcePopulator
    {
        private readonly IDirectory _directory;
        private readonly IProgramInfoGate _programInfoGate;

        public LUTFileSourcePopulator(IDirectory directory, IProgramInfoGate programInfoGate)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        private string DefaultDisplayNameFromDefaultFileName(string defaultFileName)
        {
            // Only this one bundled name is replaced by a localized resource string; for example,
            // "Enhance Contrast (Default).cube" shows the resource text, and any other bundled
            // file shows its own name.
            const string cameoNativeLutName = "Enhance Contrast (Default)";
            if (defaultFileName == cameoNativeLutName)
            {
                return Resources.IDS_LUT_DefaultFile1_DisplayName;
            }

            return Path.GetFileNameWithoutExtension(defaultFileName);
        }

        private IEnumerable<LUTFileSource> Populate(string lutDirectoryPath, bool isDefaultFile = false)
        {
            var fileSources = new List<LUTFileSource>();
            // Only files matching *.cube are listed, in whatever order the directory abstraction
            // returns them.
            foreach (var fileName in _directory.GetFiles(lutDirectoryPath, "*.cube"))
            {
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                var displayName = isDefaultFile ? DefaultDisplayNameFromDefaultFileName(fileNameWithoutExtension) : fileNameWithoutExtension;
                fileSources.Add(new LUTFileSource(fileName, displayName));
            }

            return fileSources;
        }

        public IEnumerable<LUTFileSource> PopulateUser()
        {
            return Populate(_programInfoGate.GetLUTsUserFolder());
        }

        private IEnumerable<LUTFileSource> PopulateDefault()
        {
            return Populate(_programInfoGate.GetCamtasiaAddOnLUTsFolder(), isDefaultFile: true);
        }

        public IEnumerable<LUTFileSource> PopulateAll()
        {
            // Bundled sources are added first so they precede user files; a file with the same
            // name in both folders appears twice.
            var fileSources = new List<LUTFileSource>();
            fileSources.AddRange(PopulateDefault());
            fileSources.AddRange(PopulateUser());
            return fileSources;
        }
    }
}
