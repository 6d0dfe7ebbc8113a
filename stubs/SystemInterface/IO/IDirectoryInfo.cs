// Stands in for SystemInterface.IO.IDirectoryInfo of the SystemWrapper package (assembly SystemInterface).
using System.IO;

namespace SystemInterface.IO
{
    /// <summary>
    /// A folder, as System.IO.DirectoryInfo.
    /// </summary>
    public interface IDirectoryInfo
    {
        FileAttributes Attributes { get; set; }

        bool Exists { get; }

        string FullName { get; }

        string Name { get; }

        IDirectoryInfo CreateSubdirectory(string path);

        IDirectoryInfo[] GetDirectories();

        IDirectoryInfo[] GetDirectories(string searchPattern, SearchOption searchOption);

        IFileInfo[] GetFiles();

        IFileInfo[] GetFiles(string searchPattern, SearchOption searchOption);
    }
}
