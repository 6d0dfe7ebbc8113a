using System;
using System.Threading.Tasks;
using SystemInterface.IO;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// IProjectZipper defines the API for creating a zipped project (cptz) from
    /// a specified folder and destination file name.
    /// </summary>
    public interface IProjectZipper
    {
        /// <summary>
        /// ExportProjectAsync asynchronously exports the content of <paramref name="temporaryProjectDirectoryInfo"/>,
        /// copies the library assets, and creates a cptz file specified by <paramref name="destinationFileName"/>.
        /// </summary>
        /// <param name="temporaryProjectDirectoryInfo">An <see cref="IDirectoryInfo"/> representing the directory
        /// that contains the project to be exported.</param>
        /// <param name="destinationFileName">The name of the destination file to be created.</param>
        /// <param name="shouldIncludeAllMedia">To filter unused media.</param>
        /// <param name="progress">The progress.</param>
        /// <returns>An awaitable <see cref="Task"/>.</returns>
        /// <exception cref="ArgumentException">destinationFileName cannot be null or whitespace.</exception>
        /// <exception cref="ArgumentNullException">
        /// destinationFileName cannot be null.
        /// or
        /// temporaryProjectDirectoryInfo cannot be null
        /// </exception>
        Task ExportProjectAsync(IDirectoryInfo temporaryProjectDirectoryInfo, string destinationFileName, bool shouldIncludeAllMedia, IProgress<double> progress);

        /// <summary>
        /// ExportTemplateAsync asynchronously exports the template available at the directory
        /// specified by <paramref name="templateDirectoryInfo"/> to a file specified by <paramref name="destinationFilePath"/>.
        /// </summary>
        /// <param name="templateDirectoryInfo">The template to import.</param>
        /// <param name="destinationFilePath">The path where the file will be created.</param>
        /// <param name="progress">The progress.</param>
        /// <returns>An awaitable <see cref="Task"/>.</returns>
        /// <exception cref="ArgumentException">templateDirectoryInfo cannot be null or white space.</exception>
        /// <exception cref="ArgumentNullException">
        /// destinationFilePath cannot be null.
        /// or
        /// templateDirectoryInfo cannot be null
        /// </exception>
        Task ExportTemplateAsync(IDirectoryInfo templateDirectoryInfo, string destinationFilePath, IProgress<double> progress);

        /// <summary>
        /// ExportPackageTemplateAsync asynchronously exports the template available at the directory
        /// specified by <paramref name="templateDirectory"/> to a file specified by the name
        /// of the template.
        /// </summary>
        /// <param name="templateDirectory">The temporary folder containing the project and
        /// supporting files.</param>
        /// <param name="destinationDirectory">String path of the Layouts folder to which the
        /// template will be saved.</param>
        /// <param name="progress">The progress.</param>
        /// <returns>An awaitable <see cref="Task"/>.</returns>
        /// <exception cref="ArgumentException">templateDirectoryInfo cannot be null or white space.</exception>
        /// <exception cref="ArgumentNullException">
        /// destinationFilePath cannot be null.
        /// or
        /// templateDirectoryInfo cannot be null
        /// </exception>
        Task ExportPackageTemplateAsync(
            string templateDirectory,
            string destinationDirectory,
            IProgress<double> progress);
    }
}
