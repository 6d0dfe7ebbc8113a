/*
 * Wraps synchronous file-abstraction calls in Task.Run so callers can await copy, delete and write
 * on a thread-pool thread. It also adds a delete that checks for the file first.
 */
using System.Threading.Tasks;
using NeverTranslateNS;
using SystemInterface.IO;

namespace SharedManagedTypes.IOHelpers
{
    public static class FileExtensions
    {
        public static Task CopyAsync(this IFile file, string sourceFileName, string destFileName)
        {
            return Task.Run(() => file.Copy(sourceFileName, destFileName));
        }

        public static Task CopyAsync(this IFile file, string sourceFileName, string destFileName, bool overwrite)
        {
            return Task.Run(() => file.Copy(sourceFileName, destFileName, overwrite));
        }

        public static Task DeleteAsync(this IFile file, string path)
        {
            return Task.Run(() => file.Delete(path));
        }

        public static Task WriteAllTextAsync(this IFile file, string fileName, string fileContents)
        {
            return Task.Run(() => file.WriteAllText(fileName, fileContents));
        }

        /// <summary>
        /// Delete is called only when Exists reports the path, so a missing file raises nothing
        /// here.
        /// </summary>
        public static void DeleteIfExists(this IFile file, string path)
        {
            if (file.Exists(path))
                file.Delete(path);
        }
    }
}
