// Stands in for SystemWrapper.IO.DirectoryInfoFactory of the SystemWrapper package (assembly SystemWrapper).
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Makes a DirectoryInfoWrap for a path.
    /// </summary>
    public class DirectoryInfoFactory : IDirectoryInfoFactory
    {
        public IDirectoryInfo Create(string path)
        {
            return new DirectoryInfoWrap(path);
        }
    }
}
