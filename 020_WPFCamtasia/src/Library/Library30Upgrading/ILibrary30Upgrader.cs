/*
 * Upgrades an unzipped library into a target directory, reporting progress.
 */
using System;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public interface ILibrary30Upgrader
    {
        void UpgradeLibrary30ToLatest(string unzippedLibrary30Directory, string directoryToPutUpgradedAssets, IProgress<double> progress);
    }
}
