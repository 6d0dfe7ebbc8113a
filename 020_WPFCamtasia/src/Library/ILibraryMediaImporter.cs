using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibraryMediaImporter
    {
        /// <summary>
        /// Prompt user with file selection dialog and then dismiss dialog.
        /// then call method to create asset/thumbnails in destination folder
        /// </summary>
        /// <param name="selectedLibrary">Destination folder in library tree</param>
        void AddFilesToLibrary(IEnumerable<string> filesToAdd, AssetViewModel selectedLibrary);

        /// <summary>
        /// Prompt user with file selection dialog and then show file location dialog only if mediaFilenames is
        /// not null after dialog is dismissed
        /// </summary>
        /// <param name="destinationFolder">Library folder that was right-clicked on to open this menu</param>
        /// <param name="selectedLibrary">Library that the library folder was right-clicked from</param>
        void ImportMediaToFolder(AssetViewModel destinationFolder, AssetViewModel selectedLibrary);

        /// <summary>
        /// Present user with library selection dialog then file selection dialog and if mediaFilenames is not null
        /// show Media Import Dialog. If mediaFilenames is null then user cancels any dialog - don't display anything
        /// </summary>
        /// <param name="selectedLibrary">Library that the "Add media to library" button was pressed from in library screen</param>
        void ImportMediaWithLibrarySelection(AssetViewModel selectedLibrary);
    }
}
