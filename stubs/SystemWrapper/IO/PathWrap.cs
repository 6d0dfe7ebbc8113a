// Stands in for SystemWrapper.IO.PathWrap of the SystemWrapper package (assembly SystemWrapper).
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Hands on to System.IO.Path.
    /// </summary>
    public class PathWrap : IPath
    {
        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        public string GetPathRoot(string path)
        {
            return Path.GetPathRoot(path);
        }
    }
}
