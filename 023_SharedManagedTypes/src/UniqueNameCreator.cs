/*
 * Finds a file or directory path that does not yet exist by appending a bracketed counter to the
 * name until a collision test returns false. Each public entry point first rejects blank or root
 * paths. It then builds a collision test from the injected IDirectory or IFile wrapper and passes
 * it to GetUniqueNameByAppendingNumber, which runs the loop.
 */
using System;
using System.IO;
using System.Linq;
using NeverTranslateNS;
using SystemInterface.IO;

namespace SharedManagedTypes
{
    public class UniqueNameCreator : IUniqueNameCreator, WPFSharedFiles.IUniqueNameCreator
    {
        private IDirectory _directory;
        private IFile _file;
        /// <summary>
        /// Both wrappers are required, because every collision test in the class queries one of
        /// them.
        /// </summary>
        public UniqueNameCreator(IDirectory directory, IFile file)
        {
            _directory = directory ?? throw new ArgumentNullException("directory");
            _file = file ?? throw new ArgumentNullException("file");
        }
        /// <summary>
        /// Rejects null, empty or whitespace paths, and any path that equals its own root once
        /// trailing backslashes are dropped, such as C:\ or C:. A relative name like data.txt
        /// passes because its root is empty.
        /// </summary>
        private void ThrowExceptionIfPathInvalid(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Path is invalid"));
            }
            if (Path.GetPathRoot(path).TrimEnd(new char[]
            {
                '\\'
            }) == path.TrimEnd(new char[]
            {
                '\\'
            }))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Path is a root"));
            }
        }
        /// <summary>
        /// Leaves a null or empty path as it is, so a name with no directory part becomes a bare
        /// numbered name with no leading backslash.
        /// </summary>
        private void AddBackslashIfNeeded(ref string path)
        {
            if (!string.IsNullOrEmpty(path) && !path.EndsWith("\\"))
            {
                path += "\\";
            }
        }
        public string GetUniqueDirectory(string directoryPath, string folderExtensionToIgnore = null)
        {
            ThrowExceptionIfPathInvalid(directoryPath);
            Func<string, bool> hasCollision = (string dirName) => _directory.Exists(dirName);
            // Compares case-insensitively under the current culture. With C:\out\Pack.bundle and
            // .bundle, the result is C:\out\Pack(1).bundle; with a null or differing extension, it
            // is C:\out\Pack.bundle(1).
            bool appendingBeforeExtension = folderExtensionToIgnore != null && string.Compare(Path.GetExtension(directoryPath), folderExtensionToIgnore, StringComparison.CurrentCultureIgnoreCase) == 0;
            return GetUniqueNameByAppendingNumber(directoryPath, hasCollision, appendingBeforeExtension);
        }
        public string GetUniqueFileName(string filePath)
        {
            ThrowExceptionIfPathInvalid(filePath);
            Func<string, bool> hasCollision = (string fileName) => _file.Exists(fileName);
            return GetUniqueNameByAppendingNumber(filePath, hasCollision, true);
        }
        /// <summary>
        /// A name also collides when a file of that name stands in any of additionalDirectories.
        /// </summary>
        public string GetUniqueFileName(string filePath, params string[] additionalDirectories)
        {
            ThrowExceptionIfPathInvalid(filePath);
            // Checks each candidate at its own path and, by file name alone, in every extra
            // directory; with no extra directories, Any is false and this behaves like the
            // one-argument overload.
            Func<string, bool> hasCollision = (string fileName) => _file.Exists(fileName) ||
                additionalDirectories.Any(directory => _file.Exists(Path.Combine(directory, Path.GetFileName(fileName))));
            return GetUniqueNameByAppendingNumber(filePath, hasCollision, true);
        }
        public string GetUniqueNameByAppendingNumber(string initialName, Func<string, bool> hasCollision, bool appendingBeforeExtension = true)
        {
            if (string.IsNullOrWhiteSpace(initialName))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("initialName cannot be null or empty"), "initialName");
            }
            if (hasCollision == null)
            {
                throw new ArgumentNullException("hasCollision");
            }
            string path = Path.GetDirectoryName(initialName);
            // Path.GetDirectoryName drops the trailing separator, so one is put back before the
            // base name is joined on.
            AddBackslashIfNeeded(ref path);
            string baseName;
            string fileExtension;
            if (appendingBeforeExtension)
            {
                baseName = Path.GetFileNameWithoutExtension(initialName);
                fileExtension = Path.GetExtension(initialName);
            }
            else
            {
                // Keeps the whole file name, dots included, so the counter lands after any
                // extension.
                baseName = Path.GetFileName(initialName);
                fileExtension = string.Empty;
            }
            // Tries the initial name first and returns it unchanged when it is free; the counter
            // starts at 1 only after a collision.
            string result = initialName;
            int number = 1;
            // Trace: if report.txt and report(1).txt both exist, the loop tests report.txt, then
            // report(1).txt, and returns report(2).txt.
            while (hasCollision(result))
            {
                // Rebuilds each candidate from the directory, base name, counter and extension, so
                // the suffixes replace one another, as in report(2).txt, rather than stacking.
                result = NeverTranslateClass.NeverTranslate(string.Format("{0}{1}({2}){3}", new object[] { path, baseName, number++, fileExtension }));
            }
            return result;
        }
    }
}
