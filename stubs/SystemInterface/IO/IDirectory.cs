// Stands in for SystemInterface.IO.IDirectory of the SystemWrapper package (assembly SystemInterface).
using System.Collections.Generic;
using System.IO;

namespace SystemInterface.IO
{
    /// <summary>
    /// The static members of System.IO.Directory.
    /// </summary>
    public interface IDirectory
    {
        /// <summary>
        /// Declares only part of the library interface; Move and other Directory members are
        /// absent.
        /// </summary>
        IDirectoryInfo CreateDirectory(string path);

        void Delete(string path);

        void Delete(string path, bool recursive);

        IEnumerable<string> EnumerateFiles(string path);

        bool Exists(string path);

        string[] GetDirectories(string path);

        string[] GetDirectories(string path, string searchPattern, SearchOption searchOption);

        string[] GetFiles(string path);

        string[] GetFiles(string path, string searchPattern);

        string[] GetFiles(string path, string searchPattern, SearchOption searchOption);

        string[] GetFileSystemEntries(string path);

        IDirectoryInfo GetParent(string path);
    }
}
