using System.Threading.Tasks;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Provides a means to unzip an entire library .zip file at a given file path out to the specified directory.
    /// SRP: Due to the circular nature of library loading this class is simply a Strategy Pattern/Delegate for
    /// helping the LibraryLoader to stay within the bounds of SRP. It handles all the logic for the unzipping aspect of library loading.
    /// </summary>
    public interface ILibraryUnzipper
    {
        /// <summary>
        /// Unzips all the contents of a library .zip file to a specified location.
        /// </summary>
        /// <param name="location">The location to put all the contents of the library.</param>
        /// <param name="libraryPath">The file path to a library .zip file.</param>
        /// <param name="progress">How much progress on unzipping thus far on a scale of 0.0 to 1.0.</param>
        /// <param name="allocatedProgress">How much progress has to be allocated to this method</param>
        /// <returns>The awaitable task to unzip a library.</returns>
        Task UnzipLibraryToLocationAsync(string location, string libraryPath, System.IProgress<double> progress,
            double allocatedProgress);
    }
}
