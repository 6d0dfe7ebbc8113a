using System;

namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// Carries the name of the package that could not be imported.
    /// </summary>
    public class PackageImportFailedEventArgs : EventArgs
    {
        public PackageImportFailedEventArgs(string name)
        {
            // The name is stored exactly as given, and null is accepted.
            PackageFileName = name;
        }

        /// <summary>
        /// The name of the package that failed to load
        /// </summary>
        public string PackageFileName { get; set; }
    }
}
