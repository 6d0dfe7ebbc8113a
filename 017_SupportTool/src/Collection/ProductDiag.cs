/*
 * Finds the newest file in the user's temp folder whose name starts with the given prefix and
 * returns its full path, or an empty string when no file matches the prefix pattern.
 */
using System.IO;
using System.Linq;

namespace SupportTool.Collection
{
    class ProductDiag
    {
        public static string GetLatestPath(string productDiag)
        {
            var diagsDirectory = new DirectoryInfo(Path.GetTempPath());

            if (!diagsDirectory.EnumerateFiles(productDiag + "*", SearchOption.TopDirectoryOnly).Any())
            {
                return string.Empty;
            }

            return diagsDirectory.GetFiles()
                .Where(x => x != null).Where(x => x.Name.StartsWith(productDiag))
                .OrderByDescending(x => x.LastWriteTime)
                .First()
                .FullName;
        }
    }
}
