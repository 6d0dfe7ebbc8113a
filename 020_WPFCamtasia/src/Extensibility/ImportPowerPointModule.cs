using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Input;
using WPFCamtasia.Features.ImportPowerPoint;
using WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions;
using WPFCommonFiles.Exceptions;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Extensibility;
using WPFElementsRes.Properties;
using SystemInterface.IO;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia.Extensibility
{
    /**
     * <summary>
     * Represents the module to import powerpoint files into Camtasia
     * </summary>
     */
    public class ImportPowerPointModule : IImportMediaModule
    {
        #region Variables

        /// <summary>
        /// Used both as the file extension and as the export filter name passed to the slide
        /// export.
        /// </summary>
        private const string _imageExtension = "png";
        /// <summary>
        /// Every slide image is exported 1080 pixels high; the width follows from the aspect ratio.
        /// </summary>
        private const int _fixedImageHeight = 1080;

        private readonly IPowerPointApplication _powerPointApplication;
        private readonly IFeatureFileStorageAppContext _featureFileStorageContext;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IPowerPointErrorMessageLauncher _powerPointErrorMessageLauncher;

        #endregion

        #region Constructor

        public ImportPowerPointModule(IPowerPointApplication powerPointApplication, IFeatureFileStorageAppContext featureFileStorageContext, IDirectory directory, IFile file, IPowerPointErrorMessageLauncher powerPointErrorMessageLauncher)
        {
            _powerPointApplication = powerPointApplication;
            _featureFileStorageContext = featureFileStorageContext;
            _directory = directory;
            _file = file;
            _powerPointErrorMessageLauncher = powerPointErrorMessageLauncher;

            _uniqueNameCreator = new UniqueNameCreator(_directory, _file);
            SupportedFileTypesByCategory = new Dictionary<string, string>
            {
                {Resources.IDS_Import_Presentation_Files, NeverTranslate("*.ppt,*.pptx")}
            };
        }

        #endregion

        #region Public Properties

        public Dictionary<string, string> SupportedFileTypesByCategory { get; private set; }

        /// <summary>The editor imports the slides straight onto its timeline.</summary>
        public bool SupportedDirectlyOnTimeline => true;

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces each .ppt or .pptx path in the array with the images exported from its slides;
        /// other paths are kept.
        /// </summary>
        public void HandleFiles(ref string[] filePaths)
        {
            var newImagePaths = new List<string>();
            var powerPointsHandled = new List<string>();

            Mouse.OverrideCursor = Cursors.Wait;
            // The extension match ignores case, so a file ending in ".PPTX" is handled as well.
            foreach (var filePath in filePaths.Where(x => x.EndsWith(NeverTranslate(".ppt"), StringComparison.OrdinalIgnoreCase) || x.EndsWith(NeverTranslate(".pptx"), StringComparison.OrdinalIgnoreCase)))
            {
                // Generate images from slides
                newImagePaths.AddRange(GenerateImagesFromSlides(filePath));

                // Remove power points from the file paths
                powerPointsHandled.Add(filePath);
            }

            // Except also removes duplicate paths, so a file passed twice appears only once in the
            // result.
            filePaths = filePaths.Concat(newImagePaths.ToArray()).Except(powerPointsHandled.ToArray()).ToArray();
            // This reset is skipped if an unhandled exception escapes the loop, leaving the wait
            // cursor in place.
            Mouse.OverrideCursor = null;
        }
        #endregion

        #region Private Methods

        /**
         * <summary>
         * Takes the power point file and exports all the slides and saves them as images.
         * </summary>
         * <param name="powerPointFilePath">The power point file path</param>
         * <returns>The paths of the exported images</returns>
         */
        private IEnumerable<string> GenerateImagesFromSlides(string powerPointFilePath)
        {
            // Validate path length
            var path = _featureFileStorageContext.DefaultImportStorageFolder;
            // Folders longer than 248 characters are refused before PowerPoint is started.
            const int importedPptDataPathMaxLength = 248;
            if (path.Length > importedPptDataPathMaxLength)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Directory_Path_TooLong, "Camtasia");
                return new string[0];
            }

            var fileName = Path.GetFileName(powerPointFilePath);
            IPowerPointPresentation powerPointPresentation;
            try
            {
                powerPointPresentation = _powerPointApplication.OpenPresentation(powerPointFilePath);
            }
            catch (PowerPointApplicationMissingException)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Not_Installed);
                return new string[0];
            }
            catch (PowerPointCorruptPresentationException)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Generic_Error, "Camtasia", fileName);
                return new string[0];
            }
            catch (PowerPointIncompatibleApplicationException)
            {
                _powerPointErrorMessageLauncher.ShowErrorMessageBox(Resources.IDS_PowerPoint_Incompatible_Error, "Camtasia", fileName);
                return new string[0];
            }

            // Every error path after a successful open closes the presentation before showing the
            // message.
            if (powerPointPresentation.Slides.Count <= 0)
            {
                ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_No_Slides, fileName);
                return new string[0];
            }

            // If ratio is 0 something went wrong with exporting the slides as images.
            if (powerPointPresentation.AspectRatio == 0)
            {
                ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_Generic_Error, "Camtasia", fileName);
                return new string[0];
            }

            // Create a directory for the slide images
            var originalFileNameWithoutExtension = Path.GetFileNameWithoutExtension(powerPointFilePath);

            // Capping the name at 50 characters leaves room for the prefix, title and folder
            // within path limits.
            if (originalFileNameWithoutExtension.Length > 50)
            {
                // Trim the file name to max 50 characters
                originalFileNameWithoutExtension = originalFileNameWithoutExtension.Substring(0, 50);
            }

            // Create directory for subslide images
            var uniqueDirectory = _uniqueNameCreator.GetUniqueDirectory($"{path}{originalFileNameWithoutExtension}");

            if (!_directory.Exists(uniqueDirectory))
            {
                _directory.CreateDirectory(uniqueDirectory);
            }

            // For example, an aspect ratio of 1.7778 gives a width of (int)(1.7778 * 1080) = 1920.
            var imageWidth = (int)(powerPointPresentation.AspectRatio * _fixedImageHeight);
            var numberOfSlides = powerPointPresentation.Slides.Count;
            var slides = powerPointPresentation.Slides.OrderBy((IPowerPointSlide x) => x.Number).ToList();
            // The digit count of the highest slide number sets the zero padding, so 12 slides give
            // "01" to "12" and names sort in slide order.
            var numOfSlidesLength = slides[numberOfSlides - 1].Number.ToString().Length;
            foreach (IPowerPointSlide slide in slides)
            {
                // Build the file name:
                // Prefix with the slide number: "01", "02", "03" etc
                // Separate with a dash: "-"

                // Then:
                // The power point file name
                // If there is a slide title: a dash and the title, all invalid characters removed

                // And end with the extension:
                // ".png"
                var validatedSlideTitle = ValidateStringForFileName(slide.Title);

                var slideNumberPrefix = GetSlideNumberPrefix(numOfSlidesLength, slide.Number);
                var fileNameSegment = NeverTranslate($"{slideNumberPrefix}-{originalFileNameWithoutExtension}");
                if (!string.IsNullOrEmpty(validatedSlideTitle))
                {
                    fileNameSegment += NeverTranslate($"-{validatedSlideTitle}");
                }

                // Limits the file name segment so folder, name and extension stay near 255
                // characters.
                var maxLength = 255 - ((uniqueDirectory) + _imageExtension).Length;
                if (maxLength <= 0)
                {
                    ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_Directory_Path_TooLong, "Camtasia");
                    return new string[0];
                }

                if (fileNameSegment.Length > maxLength)
                {
                    fileNameSegment = fileNameSegment.Substring(0, maxLength);
                }

                var uniquePath = NeverTranslate($@"{uniqueDirectory}\{fileNameSegment}.{_imageExtension}");

                try
                {
                    // Each name is made unique again in case two slides produce the same segment.
                    slide.Export(_uniqueNameCreator.GetUniqueFileName(uniquePath), _imageExtension, imageWidth, _fixedImageHeight);
                }
                catch (COMException)
                {
                    // One failed slide abandons the whole presentation; images already written
                    // stay in the folder but are not returned.
                    ClosePowerPointAndShowError(powerPointPresentation, Resources.IDS_PowerPoint_Generic_Error, "Camtasia", fileName);
                    return new string[0];
                }
            }

            powerPointPresentation.Close();

            // Return all the exported png files 
            return _directory.GetFiles(uniqueDirectory);
        }

        /**
         * <summary>
         * Gets the slide number prefix by normalizing the various prefix lengths.
         * </summary>
         * <param name="numberOfSlidesInPresentation">The number of digits of the highest slide number</param>
         * <param name="currentSlideNumber">The current slide number</param>
         * <returns>The minimum width number</returns>
         */
        private string GetSlideNumberPrefix(int numberOfSlidesInPresentation, int currentSlideNumber)
        {
            // For example, slide 7 with a width of 2 gives "07"; numbers longer than the width are
            // not cut.
            return currentSlideNumber.ToString().PadLeft(numberOfSlidesInPresentation, '0');
        }

        private void ClosePowerPointAndShowError(IPowerPointPresentation powerPointPresentation, string errorMessage, params object[] args)
        {
            powerPointPresentation.Close();
            _powerPointErrorMessageLauncher.ShowErrorMessageBox(errorMessage, args);
        }

        /**
         * <summary>Removes any invalid characters, replacing them with an empty string.</summary>
         * <param name="original">Original string</param>
         * <returns>Filename safe string</returns>
         */
        private string ValidateStringForFileName(string original)
        {
            // Null or empty titles are returned as is, so the caller leaves the title segment out.
            if (string.IsNullOrEmpty(original))
            {
                return original;
            }

            var invalidChars = Path.GetInvalidFileNameChars();

            while (original.IndexOfAny(invalidChars) >= 0)
            {
                original = Regex.Replace(original, NeverTranslate("[") + Regex.Escape(new string(invalidChars)) + NeverTranslate("]"), string.Empty);
            }

            // Only spaces are trimmed; a title made only of invalid characters becomes empty and
            // is then left out.
            return original.Trim(' ');
        }
        #endregion
    }
}
