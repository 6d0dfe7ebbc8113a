using System;
using System.IO;

namespace SupportTool.Helpers
{
    public static class LicensingHelper
    {
        /// <summary>
        /// Deletes one licence cache, a folder with all it holds or a single file. A missing path
        /// is skipped, and a failed delete is only logged.
        /// </summary>
        public static void DeleteLicenseCache(string cachePath)
        {
            string expandedPath = Environment.ExpandEnvironmentVariables(cachePath);

            try
            {
                if (Directory.Exists(expandedPath))
                {
                    Directory.Delete(expandedPath, true);
                }
                else if (File.Exists(expandedPath))
                {
                    File.Delete(expandedPath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
