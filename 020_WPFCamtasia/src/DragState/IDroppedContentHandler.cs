/*
 * Takes dropped file paths in three shapes: a list with a destination name, and two enumerables;
 * CleanUp takes no arguments.
 */
using System.Collections.Generic;

namespace WPFCamtasia.DragState
{
    public interface IDroppedContentHandler
    {
        void CleanUp();

        void DropFromExplorerToLibrary(List<string> filePath, string destinationName);

        void DropProjectOrZipFromExplorer(IEnumerable<string> files);

        void DropLibzipsFromExplorer(IEnumerable<string> libzipFiles);
    }
}
