using System;
using System.Threading.Tasks;

namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// IPackageImporter exposes an API necessary for importing external packages into the
    /// editor. In practice, this basically means handling 3rd-party recipes and packages
    /// that get associated with the editor.
    /// </summary>
    public interface IPackageImporter
    {
        /// <summary>
        /// ImportAsync uses the specified <paramref name="fileName"/> as a Camtasia *.package
        /// file and imports any associated efx or cuz files.
        /// </summary>
        /// <param name="fileName"> the file containing the package being imported</param>
        Task ImportAsync(string fileName);

        /// <summary>
        /// Imports the built-in default packages.
        /// </summary>
        /// <param name="folder"> the default folder to import the packages from</param>
        Task ImportDefaultPackagesAsync(string folder);

        /// <summary>
        /// Raised if an import task fails
        /// </summary>
        event EventHandler<PackageImportFailedEventArgs> ImportFailed;

        /// <summary>
        /// ImportFinished is triggered when the import has completed. It passes the
        /// number of successful and failed imports to the args.
        /// </summary>
        event EventHandler<ImportFinishedEventArgs> ImportFinished;
    }
}
