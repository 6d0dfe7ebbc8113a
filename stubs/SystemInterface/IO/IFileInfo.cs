// Stands in for SystemInterface.IO.IFileInfo of the SystemWrapper package (assembly SystemInterface).
using System;
using System.IO;

namespace SystemInterface.IO
{
    /// <summary>
    /// A file, as System.IO.FileInfo.
    /// </summary>
    public interface IFileInfo
    {
        FileAttributes Attributes { get; set; }

        string FullName { get; }

        DateTime LastWriteTime { get; }

        long Length { get; }

        string Name { get; }
    }
}
