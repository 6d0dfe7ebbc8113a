/*
 * Scans the library root folder for .libzip archives whose entries would extract outside their
 * target folder (zip slip), records those files, and shows an error box listing them. FoundFiles
 * may be read only after CheckLibraryFilesForZipSlip has run, and earlier reads throw, so callers
 * must run the check first. A missing folder, or one with no .libzip files, leaves the list empty
 * but still counts as checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;
using SystemInterface.IO;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Library;
using WPFCommonFiles.Zip;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Library
{
    public class LibraryStartupChecker: ILibraryStartupChecker, ILibraryStartupZipSlipFiles, WPFCommonFiles.Library.ILibraryStartupZipSlipFiles
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDirectory _directory;
        private readonly IZipSlipChecker _zipSlipChecker;
        private readonly IMessageBox _messageBox;

        public LibraryStartupChecker(IProgramInfoGate programInfoGate, IDirectory directory, IZipSlipChecker zipSlipChecker, IMessageBox messageBox)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _zipSlipChecker = zipSlipChecker ?? throw new ArgumentNullException(nameof(zipSlipChecker));
            _messageBox = messageBox ?? throw new ArgumentNullException(nameof(messageBox));
        }

        /// <summary>
        /// The check sets this flag before any early return, so FoundFiles can be read even when
        /// the library folder is missing.
        /// </summary>
        private bool  _checkedForFiles;
        public List<string> FoundFiles {
            get
            {
                if (!_checkedForFiles)
                {
                    throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("Attempting to check $FoundFiles without calling CheckLibraryFilesForZipSlip"));
                }

                return _foundFiles;
            }
        }

        private List<string> _foundFiles = new List<string>();


        /// <summary>
        /// The list is never reset, so running the check twice appends again, and a flagged file
        /// then appears twice.
        /// </summary>
        public void CheckLibraryFilesForZipSlip()
        {
            _checkedForFiles = true;
            
            string libraryDir = _programInfoGate.GetLibraryRootFolder();
            if (!_directory.Exists(libraryDir))
            {
                return;
            }
            
            var libFiles = _directory.GetFiles(libraryDir, "*.libzip");
            if (libFiles.Any())
            {
                // Only archives the checker flags are listed. Each becomes one line of two spaces,
                // a dash and the bare file name, such as "  - pack.libzip" followed by a newline.
                var libFilesWithZipSlip = _zipSlipChecker.ZipFilesContainingZipSlip(libFiles);
                string filenames = string.Empty;
                foreach (var libFile in libFilesWithZipSlip)
                {
                    filenames += $"{NeverTranslateClass.NeverTranslate("  - ")}{System.IO.Path.GetFileName(libFile)}{System.Environment.NewLine}";
                }
                
                // The message is formatted even when no file was flagged, but it is shown only
                // when at least one file was.
                filenames = string.Format(Resources.IDS_Libzip_Automatic_Zipslip_Detected, 
                    "Camtasia Editor",
                    filenames);
                // Adding through the FoundFiles getter works here because the checked flag was
                // already set at the start of the method.
                FoundFiles.AddRange(libFilesWithZipSlip);
                
                if (libFilesWithZipSlip.Any())
                {
                    _messageBox.Show(filenames, "Camtasia Editor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
        }
    }
}
