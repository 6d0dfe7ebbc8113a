/*
 * Immutable description of one importable kind of package content: its type, extension, subfolder
 * name and asynchronous import function.
 */
using System;
using WPFCommonFiles.CustomControls;
using System.Threading.Tasks;

namespace WPFCamtasia.Packaging
{
    public class PackageImportContent: IPackageImportContent
    {
        /// <summary>
        /// Every argument is required and a null one throws ArgumentNullException; empty strings
        /// are accepted.
        /// </summary>
        public PackageImportContent(string extension, Func<string, IImportConflictResolver, IProgress<double>, Task<bool>> asyncImportFunc, string subfolderName, string type)
        {
            Extension = extension ?? throw new ArgumentNullException(nameof(extension));
            AsyncImportFunc = asyncImportFunc ?? throw new ArgumentNullException(nameof(asyncImportFunc));
            SubfolderName = subfolderName ?? throw new ArgumentNullException(nameof(subfolderName));
            Type = type ?? throw new ArgumentNullException(nameof(type));
        }
        public string Type { get; }

        public string Extension { get; }

        public string SubfolderName { get; }

        /// <summary>
        /// This class only stores the function and never runs it. The function takes a string, a
        /// conflict resolver and a progress reporter and returns a bool task.
        /// </summary>
        public Func<string, IImportConflictResolver, IProgress<double>, Task<bool>> AsyncImportFunc { get; }
    }
}
