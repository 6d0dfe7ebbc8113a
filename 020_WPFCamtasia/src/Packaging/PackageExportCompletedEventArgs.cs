/*
 * Carries the path of the package file that an export was writing, and is passed to both the
 * success and the failure handlers.
 */
using System;

namespace WPFCamtasia.Packaging
{
    public class PackageExportCompletedEventArgs : EventArgs
    {
        public PackageExportCompletedEventArgs(string packageFilePath)
        {
            PackageFilePath = packageFilePath;
        }
        public string PackageFilePath { get; }
    }
}
