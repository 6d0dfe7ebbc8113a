using System.Collections.Generic;
using System.Threading.Tasks;

namespace WPFCommonFiles.Library
{
    /// <summary>
    /// Unpacks bundled and user libzips into the user library folder.
    /// </summary>
    public interface ILibraryUnpackService
    {
        /// <summary>
        /// Unpacks a library to it's asset location in a blocking manner. Events are fired during this unpack that update glueloader.
        /// </summary>
        /// <param name="parentAssetFullItemPath">Full specifier for the library being unpacked, in the format = @"/Category/Library/FullItemPath"</param>
        /// <param name="libraryPath">The library path is the the directory within the user data directory the asset unpacker will use to unpack the asset into.</param>
        /// <param name="progress">An IProgress variable that is used to report the progress of unpacking library.</param>
        Task<IEnumerable<string>> UnzipLibraryAsync(string parentAssetFullItemPath, string libraryPath, System.IProgress<double> progress);

        /// <summary>
        /// Unzips a libzip to the specified user destination file path. This has the ability to unzip in blocking or non-blocking
        /// nature, by using useBlockingCall. The destination location is a complete path to where the root of the library contents
        /// should be unzipped, for example: C:\Users\username\Documents\library\Camtasia_Essentials_4 where Libzip_Essentials_4
        /// is the root of the library contents in this instance.
        /// </summary>
        /// <param name="libzipPath">The complete path to where the libzip we are unpacking resides.</param>
        /// <param name="outputLocation">The destination in the user data we are unzipping the libzip to.</param>
        Task<bool> UnzipLibzipToDestinationAsync(string libzipPath, string outputLocation);

        /// <summary>
        /// Synchronously unzips any libraries on startup that exist in the program data folder but not the user folder. It will also unzip to the
        /// user folder if the library exists in the user data folder but not in the program data folder with the current culture code.
        /// </summary>
        /// <param name="currentCultureCode">The current culture code to restore library names to if exist.</param>
        Task UnzipLibrariesOnStartupAsync(string currentCultureCode);
    }
}
