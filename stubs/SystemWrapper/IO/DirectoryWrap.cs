// Stands in for SystemWrapper.IO.DirectoryWrap of the SystemWrapper package (assembly SystemWrapper).
using System.Collections.Generic;
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Hands on to System.IO.Directory.
    /// </summary>
    public class DirectoryWrap : IDirectory
    {
        public IDirectoryInfo CreateDirectory(string path)
        {
            return new DirectoryInfoWrap(Directory.CreateDirectory(path));
        }

        public void Delete(string path)
        {
            Directory.Delete(path);
        }

        public void Delete(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        public IEnumerable<string> EnumerateFiles(string path)
        {
            return Directory.EnumerateFiles(path);
        }

        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetDirectories(path, searchPattern, searchOption);
        }

        public string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return Directory.GetFiles(path, searchPattern);
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }

        public string[] GetFileSystemEntries(string path)
        {
            return Directory.GetFileSystemEntries(path);
        }

        /// <summary>
        /// Null for a root path, as Directory.GetParent.
        /// </summary>
        public IDirectoryInfo GetParent(string path)
        {
            var parent = Directory.GetParent(path);
            return parent == null ? null : new DirectoryInfoWrap(parent);
        }
    }
}
