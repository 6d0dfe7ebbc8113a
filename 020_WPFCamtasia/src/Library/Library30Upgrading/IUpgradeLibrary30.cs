using System;

namespace WPFCamtasia.Library.Library30Upgrading
{
    /// <summary>
    /// Turns an unzipped 3.0 library into current assets in a separate directory; progress may be
    /// null.
    /// </summary>
    public interface IUpgradeLibrary30
    {
        /// <summary>
        /// Does the actual upgrading of the library (the file hard links, building a new summary.xml, etc)
        /// </summary>
        /// <param name="unzippedLibrary30Directory">The directory of the unzipped legacy 3.0 Library</param>
        /// <param name="directoryToPutUpgradedAssets">The directory to put the upgraded assets</param>
        /// <param name="progress">Optional progress reporter</param>
        void UpgradeLibrary30ToLatest(string unzippedLibrary30Directory, string directoryToPutUpgradedAssets, IProgress<double> progress);
    }
}
