using System;
using System.Threading.Tasks;
using WPFCommonFiles.CustomControls;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// IProjectUnzipper defines an interface for unzipping an exported
    /// project zip (cptz)
    /// </summary>
    public interface IProjectUnzipper
    {
        /// <summary>
        /// UnpackProjectAsync accepts a source file path and a destination
        /// folder as input and generates a set of files in that destination
        /// folder that correspond to the contents of the specified source
        /// cptz file.
        /// </summary>
        /// <param name="sourceFilePath">Source file to unpack.</param>
        /// <param name="destinationFolder">Folder containing source file.</param>
        /// <param name="progress">The progress.</param>
        /// <exception cref="ArgumentNullException">if either the <paramref name="sourceFilePath"/>
        /// or the <paramref name="destinationFolder"/> is null</exception>
        /// <exception cref="ArgumentException">
        /// if either the<paramref name="sourceFilePath"/> or the
        /// <paramref name="destinationFolder"/> is empty
        /// </exception>
        Task<string> UnpackProjectAsync(string sourceFilePath, string destinationFolder, IProgress<double> progress);

        /// <summary>
        /// Like UnpackProjectAsync, but for templates; name conflicts go to the resolver. Returns
        /// the path of the unpacked content.
        /// </summary>
        Task<string> UnpackTemplateAsync(string sourceFilePath, string destinationFolder, IImportConflictResolver importConflictResolver, IProgress<double> progress);
    }
}
