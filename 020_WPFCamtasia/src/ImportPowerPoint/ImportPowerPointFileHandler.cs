/*
 * Replaces presentation files in an import list with PNG images of their slides. HandleFiles picks
 * the paths whose extension the checker accepts, has GenerateImagesFromSlides export each one into
 * its own folder under the default import storage folder, and rebuilds the caller's array. Slides
 * are exported 1080 pixels high at the presentation's aspect ratio and named by zero-padded slide
 * number, presentation name and cleaned title. Each handled failure shows an error box through the
 * launcher and yields no images for that presentation, closing it first once it is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using WPFCamtasia.ImportPowerPoint.PowerPointAbstractions;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using UniqueNameCreator = SharedManagedTypes.UniqueNameCreator;

namespace WPFCamtasia.ImportPowerPoint
{
    public class ImportPowerPointFileHandler : IImportPowerPointFileHandler
    {
        private const string _imageExtension = "png";
        /// <summary>
        /// Export height in pixels; the width is derived per presentation from its aspect ratio.
        /// </summary>
        private const int _fixedImageHeight = 1080;
        private readonly IPowerPointApplication _powerPointApplication;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IPowerPointErrorMessageLauncher _powerPointErrorMessageLauncher;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;

        public ImportPowerPointFileHandler(IPowerPointApplication powerPointApplication,
            IProgramInfoGate programInfoGate,
            IDirectory directory,
            IFile file, IPowerPointErrorMessageLauncher powerPointErrorMessageLauncher, ISupportedFileExtensionChecker supportedFileExtensionChecker)
        {
            _powerPointApplication = powerPointApplication ?? throw new ArgumentNullException(nameof(powerPointApplication));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _powerPointErrorMessageLauncher = powerPointErrorMessageLauncher ?? throw new ArgumentNullException(nameof(powerPointErrorMessageLauncher));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            // Built here over the same directory and file wrappers rather than injected; it
            // supplies the output folder and file names.
            _uniqueNameCreator = new UniqueNameCreator(_directory, _file);
        }

        /// <summary>
        /// The array is replaced through ref: presentations are removed and their slide images
        /// appended, so {a.pptx, b.mp4} becomes {b.mp4, images of a}. Except keeps one copy of each
        /// path, so duplicate input paths collapse.
        /// </summary>
        public void HandleFiles(ref string[] filePaths)
        {
            List<string> generatedImagePaths = new List<string>();
            List<string> presentationPaths = new List<string>();

            Mouse.OverrideCursor = Cursors.Wait;

            // Path.GetExtension returns the extension with its leading dot, and that is what the
            // checker receives.
            foreach (string powerPointFilePath in filePaths.Where(path => _supportedFileExtensionChecker.IsPresentationExtensionSupported(Path.GetExtension(path))))
            {
                generatedImagePaths.AddRange(GenerateImagesFromSlides(powerPointFilePath));
                presentationPaths.Add(powerPointFilePath);
            }

            filePaths = filePaths.Concat(generatedImagePaths.ToArray()).Except(presentationPaths.ToArray()).ToArray();

            Mouse.OverrideCursor = null;
        }

        private IEnumerable<string> GenerateImagesFromSlides(string powerPointFilePath)
        {
            string mediaBinLocation = _programInfoGate.GetDefaultImportStorageFolder();

            // A storage folder longer than 248 characters is refused before any presentation is
            // opened.
            if (mediaBinLocation.Length > 248)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Directory_Path_TooLong, "Camtasia");
                return Array.Empty<string>();
            }

            string fileName = Path.GetFileName(powerPointFilePath);
            IPowerPointPresentation powerPointPresentation;

            try
            {
                // The wrapper turns COM failures into the three exceptions below, each with its
                // own message; on these paths no presentation is open, so nothing is closed.
                powerPointPresentation = _powerPointApplication.OpenPresentation(powerPointFilePath);
            }
            catch (PowerPointApplicationMissingException)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Not_Installed);
                return Array.Empty<string>();
            }
            catch (PowerPointCorruptPresentationException)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Generic_Error, "Camtasia Editor", fileName);
                return Array.Empty<string>();
            }
            catch (PowerPointIncompatibleApplicationException)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Incompatible_Error, "Camtasia", fileName);
                return Array.Empty<string>();
            }

            // Each read of Slides builds a fresh wrapper list from the COM collection, so the
            // count and the sorted list below are separate reads.
            if (powerPointPresentation.Slides.Count <= 0)
            {
                ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_No_Slides, fileName);
                return Array.Empty<string>();
            }

            // The wrapper reports 0 when the page setup is missing, its height is zero or reading
            // it fails, so no width could be computed.
            if (powerPointPresentation.AspectRatio == 0)
            {
                ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_Generic_Error, "Camtasia", fileName);
                return Array.Empty<string>();
            }

            string presentationName = Path.GetFileNameWithoutExtension(powerPointFilePath);

            // Long names are cut to 50 characters before they form the folder and file names.
            if (presentationName.Length > 50)
            {
                presentationName = presentationName.Substring(0, 50);
            }

            string outputDirectory = _uniqueNameCreator.GetUniqueDirectory(mediaBinLocation + presentationName);

            if (!_directory.Exists(outputDirectory))
            {
                _directory.CreateDirectory(outputDirectory);
            }

            // For example, a 16:9 deck gives 1.777... * 1080 = 1920 and a 4:3 deck gives 1440.
            int imageWidth = (int)(powerPointPresentation.AspectRatio * _fixedImageHeight);
            int numberOfSlides = powerPointPresentation.Slides.Count;
            // Sorting by number puts the highest slide number last; with slide 12 last the prefix
            // width is 2, so slide 3 is named 03-name-title.
            List<IPowerPointSlide> slides = powerPointPresentation.Slides.OrderBy(x => x.Number).ToList();
            // we need the length of last slide's number to properly pad the prefix with zeroes
            int lengthOfLargestSlideNumber = slides[numberOfSlides - 1].Number.ToString().Length;

            foreach (var slide in slides)
            {
                // The title may end up null or empty, and then the name has no title part.
                string slideTitle = ValidateStringForFileName(slide.Title);
                string exportedFileName =
                    NeverTranslateClass.NeverTranslate(GetSlideNumberPrefix(lengthOfLargestSlideNumber, slide.Number) + "-" + presentationName);

                if (!string.IsNullOrEmpty(slideTitle))
                {
                    exportedFileName += NeverTranslateClass.NeverTranslate("-" + slideTitle);
                }

                // after we've set the filepath lets make sure it's still within the limit of path length
                int maxPath = 255 - ((outputDirectory + _imageExtension).Length);

                // maxPath is 255 minus the folder path and extension lengths: a 200-character
                // folder leaves 255 - 203 = 52 characters; zero or less abandons the whole
                // presentation.
                if (maxPath <= 0)
                {
                    ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_Directory_Path_TooLong, "Camtasia");
                    return Array.Empty<string>();
                }

                // find a safe place to deduct the remainder
                if (exportedFileName.Length > maxPath)
                {
                    // The cut is taken from the end, so the title is shortened before the number
                    // prefix.
                    exportedFileName = exportedFileName.Substring(0, maxPath);
                }

                // generate final path
                string filePath = NeverTranslateClass.NeverTranslate(outputDirectory + "\\" + exportedFileName + "." + _imageExtension);

                try
                {
                    // A COMException from any slide closes the presentation and returns no paths
                    // for it.
                    slide.Export(_uniqueNameCreator.GetUniqueFileName(filePath), _imageExtension, imageWidth, _fixedImageHeight);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_Generic_Error, "Camtasia", fileName);
                    return Array.Empty<string>();
                }
            }

            powerPointPresentation.Close();

            // Returns the directory wrapper's file listing for the output folder rather than the
            // names built above.
            return _directory.GetFiles(outputDirectory);
        }

        /// <summary>
        /// The first argument is a digit count, not a slide count: width 3 and slide 7 give 007,
        /// and numbers already that long stay unchanged.
        /// </summary>
        private string GetSlideNumberPrefix(int numberOfSlidesInPresentation, int currentSlideNumber)
        {
            return currentSlideNumber.ToString().PadLeft(numberOfSlidesInPresentation, '0');
        }

        /// <summary>
        /// Closes before showing the modal message; args fill the message's format placeholders.
        /// </summary>
        private void ClosePowerPointAndShowError(IPowerPointPresentation powerPointPresentation, string errorMessage, params object[] args)
        {
            powerPointPresentation.Close();
            _powerPointErrorMessageLauncher.ShowErrorMessageBox(errorMessage, args);
        }

        /// <summary>
        /// Null or empty titles pass through; otherwise invalid file name characters are stripped
        /// by a regex class built from the escaped set, then outer spaces trimmed, so "Q1: Plan?"
        /// becomes "Q1 Plan".
        /// </summary>
        private string ValidateStringForFileName(string original)
        {
            if (string.IsNullOrEmpty(original))
            {
                return original;
            }

            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

            // find replace invalid characters in string (this is mostly done for any filepaths from PPT)
            while (original.IndexOfAny(invalidFileNameChars) >= 0)
            {
                original = System.Text.RegularExpressions.Regex.Replace(original,
                    NeverTranslateClass.NeverTranslate("[") + System.Text.RegularExpressions.Regex.Escape(new string(invalidFileNameChars)) +
                    NeverTranslateClass.NeverTranslate("]"), string.Empty);
            }

            return original.Trim(' ');
        }
    }
}
