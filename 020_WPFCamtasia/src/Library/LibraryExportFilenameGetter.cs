/*
 * Asks the user where to save a library export, using a save-file dialog that opens in the last
 * used export folder with a time-stamped default name. A path on a network or removable drive
 * brings up a question dialog, which can send the user back to choose again. The accepted folder
 * is stored back in the path provider, and the returned path is made to end in .libzip. Null means
 * the user cancelled.
 */
using System;
using System.IO;
using SystemInterface.IO;
using SystemWrapper.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
    public class LibraryExportFilenameGetter : ILibraryExportFilenameGetter
    {
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ILibraryStorage _libraryStorage;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;

        public LibraryExportFilenameGetter(ISaveFileDialogWrapper saveFileDialogWrapper,
            ILibraryPathProvider libraryPathProvider, ILibraryStorage libraryStorage,
            IReusableDialogWrapper reusableDialogWrapper)
        {
            // Each dependency is required, and a null one fails construction at once instead of
            // failing later, at export time.
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException("saveFileDialogWrapper");
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException("libraryPathProvider");
            _libraryStorage = libraryStorage ?? throw new ArgumentNullException("libraryStorage");
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException("reusableDialogWrapper");
        }

        private string GetInitialLibzipName()
        {
            // Local time, formatted from year down to seconds, so the default names sort by time
            // and differ for exports started in different seconds.
            string now = DateTime.Now.ToString("yyyy-MM-dd-HHmmss");
            return "LibPkg_" + now + ".libzip";
        }
        
        public string GetExportFilename()
        {
            // Show the save file dialog.
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = WPFElementsRes.Properties.Resources.IDS_Export_Library_As_Libzip;
            _saveFileDialogWrapper.Filter = WPFElementsRes.Properties.Resources.IDS_Libzip_Export_Filter;
            _saveFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), _libraryPathProvider.LibZipExportDirectory);
            _saveFileDialogWrapper.FileName = GetInitialLibzipName();
            // A false result from the dialog is treated as a cancel, and nothing is remembered or
            // changed.
            if (!_saveFileDialogWrapper.ShowDialog())
            {
                return null;
            }
            
            // Check if the file is on a network drive or removable drive.
            var filePath = _saveFileDialogWrapper.FileName;
            if (_libraryStorage.IsPathOnNetworkOrRemovableDrive(filePath))
            {

                // When ShowModal returns true, the whole dialog sequence runs again through
                // recursion and that call's result is returned. Otherwise the network or removable
                // path is kept and used.
                if (_reusableDialogWrapper.ShowModal(
                    string.Format(WPFElementsRes.Properties.Resources.IDS_Camtasia_Library, "Camtasia"),
                    WPFElementsRes.Properties.Resources.IDS_Library_Network_Drive_Error, WPFElementsRes.Properties.Resources.IDS_Yes,
                    WPFElementsRes.Properties.Resources.IDS_No, MessageBoxContentImage.Question))
                {
                    return GetExportFilename();
                }
            }
            
            // Remember this destination directory for next time.
            _libraryPathProvider.LibZipExportDirectory = Path.GetDirectoryName(filePath);

            // Make sure that we have a proper "libzip" extension on the file.
            if (!Path.GetExtension(filePath).Equals(".libzip", StringComparison.CurrentCultureIgnoreCase))
            {
                // We need to add an extension.
                filePath = filePath + ".libzip";
            }

            // The extension check ignores case, so "pkg.LIBZIP" is returned unchanged, "pkg"
            // becomes "pkg.libzip", and "pkg.zip" becomes "pkg.zip.libzip".
            return filePath;
        }
    }
}
