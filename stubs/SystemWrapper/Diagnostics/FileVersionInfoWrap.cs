// Stands in for SystemWrapper.Diagnostics.FileVersionInfoWrap of the SystemWrapper package (assembly SystemWrapper).
using System.Diagnostics;
using SystemInterface.Diagnostics;

namespace SystemWrapper.Diagnostics
{
    /// <summary>
    /// Wraps a System.Diagnostics.FileVersionInfo.
    /// </summary>
    public class FileVersionInfoWrap : IFileVersionInfo
    {
        private readonly FileVersionInfo _fileVersionInfo;

        public FileVersionInfoWrap(FileVersionInfo fileVersionInfo)
        {
            _fileVersionInfo = fileVersionInfo;
        }
    }
}
