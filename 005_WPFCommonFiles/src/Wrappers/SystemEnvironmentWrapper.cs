/*
 * Reports the OS version and ends the process, behind an interface so callers can substitute both.
 */
using System;

namespace WPFCommonFiles.Wrappers
{
    public class SystemEnvironmentWrapper : ISystemEnvironmentWrapper
    {
        /// <summary>
        /// Returns a new Version on each access, 10.0.15063.
        /// </summary>
        public static Version Windows10CreatorsUpdateVersion => new Version(10, 0, 15063);

        public Version GetOSVersion()
        {
            return Environment.OSVersion.Version;
        }

        public void ExitApplication(int exitCode)
        {
            // Terminates the process immediately with the given exit code.
            Environment.Exit(exitCode);
        }
    }
}
