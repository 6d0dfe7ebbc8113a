using System;
using System.IO;
using System.Reflection;

namespace CamtasiaGeneration.Constants
{
    /// <summary>
    /// The build's version, number and time, read from the built editor assembly (its version and
    /// the time its file was written).
    /// </summary>
    public static class GeneratedConstants
    {
        private static readonly Version AssemblyVersion = typeof(GeneratedConstants).Assembly.GetName().Version ?? new Version();

        public static string BuildVersion => $"{AssemblyVersion.Major}.{AssemblyVersion.Minor}.{AssemblyVersion.Build}";

        public static string BuildNumber => AssemblyVersion.Revision.ToString();

        public static DateTime BuildDateTimeUTC
        {
            get
            {
                string location = typeof(GeneratedConstants).Assembly.Location;
                return string.IsNullOrEmpty(location) ? DateTime.UtcNow : File.GetLastWriteTimeUtc(location);
            }
        }
    }
}
