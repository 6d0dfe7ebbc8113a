/*
 * Returns the full path of the most recently written file in a crash dump folder, expanding
 * environment variables in the folder path first; a missing, empty or unreadable folder yields an
 * empty string, with any exception printed to the console.
 */
using System;
using System.IO;
using System.Linq;

namespace SupportTool.Collection
{
    class CrashDump
    {
        public static string GetLatestPath(string crashDumpPath)
        {
            string expandedPath = Environment.ExpandEnvironmentVariables(crashDumpPath);

            if (!Directory.Exists(expandedPath))
            {
                return string.Empty;
            }

            try
            {
                var crashDumpDirectory = new DirectoryInfo(expandedPath);
                // Checked first so that First below never meets an empty sequence.
                if (crashDumpDirectory.EnumerateFiles().Any())
                {
                    return crashDumpDirectory.GetFiles()
                        .Where(x => x != null)
                        .OrderByDescending(x => x.LastWriteTime)
                        .First()
                        .FullName;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return string.Empty;
        }
    }
}
