// Stands in for SystemWrapper.IO.DirectoryInfoWrap of the SystemWrapper package (assembly SystemWrapper).
using System.IO;
using System.Linq;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Wraps a System.IO.DirectoryInfo.
    /// </summary>
    public class DirectoryInfoWrap : IDirectoryInfo
    {
        private readonly DirectoryInfo _directoryInfo;

        public DirectoryInfoWrap(string path)
            : this(new DirectoryInfo(path))
        {
        }

        public DirectoryInfoWrap(DirectoryInfo directoryInfo)
        {
            _directoryInfo = directoryInfo;
        }

        public FileAttributes Attributes
        {
            get => _directoryInfo.Attributes;
            set => _directoryInfo.Attributes = value;
        }

        public bool Exists => _directoryInfo.Exists;

        public string FullName => _directoryInfo.FullName;

        public string Name => _directoryInfo.Name;

        public IDirectoryInfo CreateSubdirectory(string path)
        {
            return new DirectoryInfoWrap(_directoryInfo.CreateSubdirectory(path));
        }

        public IDirectoryInfo[] GetDirectories()
        {
            return Wrap(_directoryInfo.GetDirectories());
        }

        public IDirectoryInfo[] GetDirectories(string searchPattern, SearchOption searchOption)
        {
            return Wrap(_directoryInfo.GetDirectories(searchPattern, searchOption));
        }

        public IFileInfo[] GetFiles()
        {
            return Wrap(_directoryInfo.GetFiles());
        }

        public IFileInfo[] GetFiles(string searchPattern, SearchOption searchOption)
        {
            return Wrap(_directoryInfo.GetFiles(searchPattern, searchOption));
        }

        private static IDirectoryInfo[] Wrap(DirectoryInfo[] directories)
        {
            return directories.Select(d => (IDirectoryInfo)new DirectoryInfoWrap(d)).ToArray();
        }

        private static IFileInfo[] Wrap(FileInfo[] files)
        {
            return files.Select(f => (IFileInfo)new FileInfoWrap(f)).ToArray();
        }
    }
}
