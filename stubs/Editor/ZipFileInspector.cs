// Stand-in for the native engine's zip file inspector: it reads the archive's entry names and finds
// any whose path would land outside the folder it is extracted to.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    public class ZipFileInspector : IZipFileInspector
    {
        public bool HasZipSlip(string zipFilePath)
        {
            var folder = Path.GetFullPath(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())) + Path.DirectorySeparatorChar;
            using var archive = ZipFile.OpenRead(zipFilePath);
            return archive.Entries.Any(e => !Path.GetFullPath(Path.Combine(folder, e.FullName)).StartsWith(folder, StringComparison.OrdinalIgnoreCase));
        }
    }
}
