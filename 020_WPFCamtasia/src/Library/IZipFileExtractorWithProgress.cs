using System.IO.Compression;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Unzips an archive into a directory, reporting through a reporter that covers only this part
    /// of a larger operation.
    /// </summary>
    public interface IZipFileExtractorWithProgress
    {
        /// <summary>
        /// Unzips a library file and reports progression
        /// </summary>
        /// <param name="source">zip archive that is being unzipped</param>
        /// <param name="destinationDirectory">extracts to this directory</param>
        /// <param name="partialProgressReporter">reports progress</param>
        void ExtractToDirectory(ZipArchive source, string destinationDirectory, IPartialProgressReporter partialProgressReporter);
    }
}
