using System.Collections.Generic;

namespace WPFCommonFiles.LUTs
{
    /// <summary>
    /// Imports .cube LUT files into the user LUT folder.
    /// </summary>
    public interface ILUTFileImporter
    {
        /// <summary>
        /// Shows a file navigation dialog and triggers file import on selection. The file source path and destination path of imported LUT are determined
        /// by the LUT importer.
        /// </summary>
        void ImportFilesWithImportDialog();

        /// <summary>
        /// Sends source file paths to the importer which will copy from the sources to the user LUT folder in the install.
        /// This is used to import LUT files that were dragged and dropped into the Camtasia plug in window
        /// </summary>
        /// <param name="sourceFilePaths">The .cube files for the LUTs that were dragged and dropped into the Camtasia plug in window.</param>
        void ImportFilesFromDragDrop(IEnumerable<string> sourceFilePaths);
    }
}
