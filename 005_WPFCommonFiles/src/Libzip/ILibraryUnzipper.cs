using System.Threading.Tasks;

namespace WPFCommonFiles.Libzip
{
    /// <summary>
    /// allocatedProgress is added to the progress reported, so this step continues an outer
    /// operation's progress.
    /// </summary>
    public interface ILibraryUnzipper
    {
        /// <summary>
        /// unzips a libzip to a location in the user data folder
        /// </summary>
        /// <param name="location">the location in which to unzip the libzip</param>
        /// <param name="libraryPath">the location of the libzip on disk</param>
        /// <param name="progress">a progress indicator that gets updated for each file copied during the unzip process</param>
        /// <param name="allocatedProgress">the amount of progress that has already occurred for an operation that this ILibraryUnzipper is the last part of</param>
        Task UnzipLibraryToLocationAsync(string location, string libraryPath, System.IProgress<double> progress, double allocatedProgress);
    }
}
