using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using SystemInterface.IO;

using static NeverTranslateNS.NeverTranslateClass;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

namespace WPFCommonFiles.Presets
{
    /// <summary>
    /// Generate several annotation files to the default directory
    /// </summary>
    public class AnnotationsDefaultGenerator : IAnnotationsDefaultGenerator
    {
        /// <summary>
        /// File system access goes through injected wrappers so these checks and copies can be
        /// replaced in tests.
        /// </summary>
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IProgramInfoGate _programInfo;

        /// <summary>
        /// These paths are read from the program info gate on every access, so a changed location
        /// is picked up without rebuilding the generator.
        /// </summary>
        private string DefaultRemixCalloutsSourceDirectory => _programInfo.GetMediaFolderForRemixCallouts();
        private string DefaultNonRemixCalloutsSourceDirectory => _programInfo.GetMediaFolderForNonRemixCallouts();
        private string DefaultAnnotationsDestinationDirectory => _programInfo.GetFolderForDefaultCallouts();

        public AnnotationsDefaultGenerator(IDirectory directory, IFile file, IProgramInfoGate programInfo)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _programInfo = programInfo ?? throw new ArgumentNullException(nameof(programInfo));
        }

        /// <summary>
        /// Returns a boolean value indicating if annotations in the default
        /// directories don't match annotations in the source directory
        /// </summary>
        /// <returns>Returns true if annotations don't match, false otherwise</returns>
        public bool ShouldRestoreAll()
        {
            // Both source folders feed one flat list of names, so a file with the same name in
            // each folder counts as one entry for the comparison.
            List<string> sourceFileNames = GetFileNamesFromDirectory(DefaultRemixCalloutsSourceDirectory);
            sourceFileNames.AddRange(GetFileNamesFromDirectory(DefaultNonRemixCalloutsSourceDirectory));

            List<string> defaultFileNames = GetFileNamesFromDirectory(DefaultAnnotationsDestinationDirectory);

            // Except works on distinct names in both directions; a name in the default folder that
            // no source provides also forces a restore. Only files with the JSON, XML or SVG
            // extension take part.
            IEnumerable<string> extraDefaultFiles = sourceFileNames.Except(defaultFileNames);
            IEnumerable<string> missingFiles = defaultFileNames.Except(sourceFileNames);

            return extraDefaultFiles.Any() || missingFiles.Any();
        }

        /// <summary>
        /// Copies all callouts from the source directories to the destination directory
        /// </summary>
        public void GenerateDefault()
            => CopyAllDefaultAnnotations();

        /// <summary>
        /// Returns a boolean value indicating if a specific callout category
        /// is missing annotation files in the default directory.
        /// </summary>
        /// <returns>Returns true if any annotations in the specified category are missing
        /// from the default destination directory</returns>
        public bool ShouldRestoreCalloutCategory(CalloutCategory category)
        {
            // The category picks the expected names from the collections rather than the source
            // folders, so a missing source file does not hide a missing default.
            List<AnnotationData> annotations = new List<AnnotationData>();
            switch (category)
            {
                case CalloutCategory.ShapeWithText:
                    annotations = AnnotationCollections.ShapesWithText.ToList();
                    break;
                case CalloutCategory.ArrowAndLine:
                    annotations = AnnotationCollections.ArrowsAndLines.ToList();
                    break;
                case CalloutCategory.Shape:
                    annotations = AnnotationCollections.Shapes.ToList();
                    break;
                case CalloutCategory.SketchMotion:
                    annotations = AnnotationCollections.SketchMotionCallouts.ToList();
                    break;
                case CalloutCategory.BlurAndHighlight:
                    annotations = AnnotationCollections.BlurAndHighlightCallouts.ToList();
                    break;
                case CalloutCategory.Keystroke:
                    annotations = AnnotationCollections.KeystrokeCallouts.ToList();
                    break;
                default:
                    // Indeterminate and any value not listed end up here, and nothing is checked
                    // or copied for them.
                    throw new ArgumentException(NeverTranslate($"{nameof(category)} is invalid"));
            }

            return AreFileNamesMissingFromDefaultDirectory(GetFileNamesFromAnnotationData(annotations));
        }

        /// <summary>
        /// Copies all default callouts from a category to the default destination directory
        /// </summary>
        public void GenerateCalloutCategory(CalloutCategory category)
        {
            List<AnnotationData> annotations = new List<AnnotationData>();
            // The first three categories come from the remix source folder, the rest from the
            // non-remix folder; the path must be set before the names are joined to it.
            string sourceDirectoryPath = string.Empty;
            switch (category)
            {
                case CalloutCategory.ShapeWithText:
                    annotations = AnnotationCollections.ShapesWithText.ToList();
                    sourceDirectoryPath = DefaultRemixCalloutsSourceDirectory;
                    break;
                case CalloutCategory.ArrowAndLine:
                    annotations = AnnotationCollections.ArrowsAndLines.ToList();
                    sourceDirectoryPath = DefaultRemixCalloutsSourceDirectory;
                    break;
                case CalloutCategory.Shape:
                    annotations = AnnotationCollections.Shapes.ToList();
                    sourceDirectoryPath = DefaultRemixCalloutsSourceDirectory;
                    break;
                case CalloutCategory.SketchMotion:
                    annotations = AnnotationCollections.SketchMotionCallouts.ToList();
                    sourceDirectoryPath = DefaultNonRemixCalloutsSourceDirectory;
                    break;
                case CalloutCategory.BlurAndHighlight:
                    annotations = AnnotationCollections.BlurAndHighlightCallouts.ToList();
                    sourceDirectoryPath = DefaultNonRemixCalloutsSourceDirectory;
                    break;
                case CalloutCategory.Keystroke:
                    annotations = AnnotationCollections.KeystrokeCallouts.ToList();
                    sourceDirectoryPath = DefaultNonRemixCalloutsSourceDirectory;
                    break;
                default:
                    throw new ArgumentException(NeverTranslate($"{nameof(category)} is invalid"));
            }

            List<string> fileNames = GetFileNamesFromAnnotationData(annotations);
            // Each name is joined to the category's source folder; a listed file that is absent
            // there makes the copy throw partway through.
            CopySpecificAnnotations(fileNames.ConvertAll((fileName) => Path.Combine(sourceDirectoryPath, fileName)));
        }

        /// <summary>
        /// Copies the annotation files (as specified by sourcePaths) from
        /// the default source directory to the default annotations directory.
        /// </summary>
        private void CopySpecificAnnotations(List<string> sourcePaths)
        {
            foreach (string sourcePath in sourcePaths)
            {
                string destPath = Path.Combine(DefaultAnnotationsDestinationDirectory, Path.GetFileName(sourcePath));
                // Overwrite is on so that restoring one category replaces stale copies while
                // leaving files of other categories in place.
                _file.Copy(sourcePath, destPath, true);
            }
        }

        /// <summary>
        /// Copies all annotations from the default source directories to the
        /// default annotations directory.
        /// </summary>
        private void CopyAllDefaultAnnotations()
        {
            // Both sources are checked before anything is deleted, so a missing source throws
            // without wiping the current defaults.
            if (!_directory.Exists(DefaultRemixCalloutsSourceDirectory))
            {
                throw new DirectoryNotFoundException(NeverTranslate($"{nameof(DefaultRemixCalloutsSourceDirectory)} does not exist or could not be found"));
            }

            if (!_directory.Exists(DefaultNonRemixCalloutsSourceDirectory))
            {
                throw new DirectoryNotFoundException(NeverTranslate($"{nameof(DefaultNonRemixCalloutsSourceDirectory)} does not exist or could not be found"));
            }

            // The destination is wiped with its subfolders so that files no longer in either
            // source do not survive a full restore.
            if (IsDirectoryNotEmpty(DefaultAnnotationsDestinationDirectory))
            {
                _directory.Delete(DefaultAnnotationsDestinationDirectory, true);
            }

            // Creating the folder is needed both after the delete and when it never existed; an
            // existing empty folder is left as it is.
            _directory.CreateDirectory(DefaultAnnotationsDestinationDirectory);

            CopyAllFiles(DefaultRemixCalloutsSourceDirectory, DefaultAnnotationsDestinationDirectory);
            // These copies do not overwrite, so a file name present in both sources throws when
            // the second folder is copied.
            CopyAllFiles(DefaultNonRemixCalloutsSourceDirectory, DefaultAnnotationsDestinationDirectory);
        }

        /// <summary>
        /// Returns whether or not the specified directory exists and contains files.
        /// </summary>
        private bool IsDirectoryNotEmpty(string directoryPath)
            => _directory.Exists(directoryPath) && _directory.GetFiles(directoryPath).Any();

        /// <summary>
        /// Copies all files in the source directory to the specified destination directory.
        /// </summary>
        private void CopyAllFiles(string source, string destination)
        {
            List<string> sourceFilePaths = GetFilePaths(source);
            foreach (string sourcePath in sourceFilePaths)
            {
                _file.Copy(sourcePath, Path.Combine(destination, Path.GetFileName(sourcePath)));
            }
        }

        /// <summary>
        /// Returns a boolean value indicating of the file is a annotation file based on its extension.
        /// Ignores case.
        /// </summary>
        /// <param name="file">path to the single file to check</param>
        /// <returns>true if the file is an annotation file, false otherwise</returns>
        private bool IsAnnotationFileExtension(string file)
            => new[] { NeverTranslate(".JSON"), NeverTranslate(".XML"), NeverTranslate(".SVG") }.Contains(Path.GetExtension(file).ToUpper());

        /// <summary>
        /// Returns the paths of each file in the directory.
        /// </summary>
        /// <param name="directoryPath">path to the directory to get file paths from</param>
        /// <returns>list of file paths in the directory</returns>
        private List<string> GetFilePaths(string directoryPath)
            => _directory.Exists(directoryPath)
                ? _directory.GetFiles(directoryPath).Where((file) => IsAnnotationFileExtension(file)).ToList()
                : new List<string>();

        /// <summary>
        /// Returns the names of each file in the directory.
        /// </summary>
        /// <param name="directoryPath">path to the directory to get file names from</param>
        /// <returns>list of file names in the directory</returns>
        private List<string> GetFileNamesFromDirectory(string directoryPath)
            => GetFilePaths(directoryPath).ConvertAll((filePath) => Path.GetFileName(filePath)).ToList();

        /// <summary>
        /// Returns the names FileName property from each of the items in the data collection.
        /// </summary>
        /// <param name="data">collection of AnnotationData to get FileNames from</param>
        /// <returns>list of file names from the AnnotationData</returns>
        private List<string> GetFileNamesFromAnnotationData(IEnumerable<AnnotationData> data)
            => data.ToList().ConvertAll((item) => item.FileName);

        /// <summary>
        /// Returns a boolean value indicating if expectedFileNames aren't found in the default
        /// annotations directory.
        /// </summary>
        /// <param name="expectedFileNames">the list of file names to check against the directory</param>
        /// <returns>Returns true if any of the files in expectedFileName don't exist in the
        /// default annotations directory, false otherwise.</returns>
        private bool AreFileNamesMissingFromDefaultDirectory(List<string> expectedFileNames)
            => expectedFileNames.Except(GetFileNamesFromDirectory(DefaultAnnotationsDestinationDirectory)).Any();
    }
}
