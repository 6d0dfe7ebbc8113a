using System;

namespace SupportTool.Helpers
{
    public static class VersionHelper
    {
        /// <summary>
        /// The support tool's own version without its fourth number, for example 2023.1.4.
        /// </summary>
        public static string FirstThreeNumbersOfProgramVersion()
        {
            Version version = typeof(VersionHelper).Assembly.GetName().Version ?? new Version(0, 0, 0);
            return version.ToString(3);
        }
    }
}
