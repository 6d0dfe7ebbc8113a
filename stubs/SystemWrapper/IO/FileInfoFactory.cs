// Stands in for SystemWrapper.IO.FileInfoFactory of the SystemWrapper package (assembly SystemWrapper).
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Makes a FileInfoWrap for a path.
    /// </summary>
    public class FileInfoFactory : IFileInfoFactory
    {
        public IFileInfo Create(string path)
        {
            return new FileInfoWrap(path);
        }
    }
}
