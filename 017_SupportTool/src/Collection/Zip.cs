/*
 * Zips a directory's contents, without the directory itself as a root entry, at the fastest level,
 * replacing any existing archive; a missing source or blank target path does nothing.
 */
using System.IO;
using System.IO.Compression;

namespace SupportTool.Collection
{
    class Zip
    {
        public static void CompressDirectory(string sourceDirectory, string zipPath)
        {
            if (!Directory.Exists(sourceDirectory) || string.IsNullOrWhiteSpace(zipPath))
            {
                return;
            }

            if (File.Exists(zipPath))
            {
                File.Delete(zipPath);
            }

            ZipFile.CreateFromDirectory(sourceDirectory, zipPath, CompressionLevel.Fastest, false);
        }
    }
}
