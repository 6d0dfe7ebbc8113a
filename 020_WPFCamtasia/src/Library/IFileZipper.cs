/*
 * Contract for zipping a directory with optional progress, and for finding a file's path relative
 * to a source directory.
 */
using System.IO.Compression;
using SystemInterface.IO;

namespace WPFCamtasia.Library
{
    public interface IFileZipper
    {
        void CreateFromDirectory(IDirectoryInfo directoryInfo, string destinationArchiveFileName, System.IProgress<double> progress = null);

        string GetRelativePath(string filename, string sourceDirectoryName);
    }
}
