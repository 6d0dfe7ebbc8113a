/*
 * Copies a sequence of top-level asset items into the upgrade directory, calling each item's
 * CopyTo with the collaborators supplied at construction. Progress is reported as a percentage
 * after every item completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.AssetLibrary;
using SharedManagedTypes.IOHelpers;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Library30AssetCopier : ILibrary30AssetCopier
    {
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IAssetLibraryGate _assetLibraryGate;
        private readonly ILibrary30AssetUpgrader _library30AssetUpgrader;

        public Library30AssetCopier(IHardDriveStorage hardDriveStorage, IAssetLibraryGate assetLibraryGate,
                                    ILibrary30AssetUpgrader library30AssetUpgrader)
        {
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
            _library30AssetUpgrader = library30AssetUpgrader ?? throw new ArgumentNullException(nameof(library30AssetUpgrader));
        }

        public void CopyOverAssets(IEnumerable<Asset30BaseItem> libraryAssets, IEnumerable<Asset30Info> assetInformation, string directoryToPutUpgradedAssets, IProgress<double> progress)
        {
            // The sequence is enumerated twice, once here to count it and once by the loop, so a
            // lazily built sequence is produced twice.
            var libraryAssetsCount = libraryAssets.Count();
            var currentAssetIndex = 0;
            foreach (var libraryAsset in libraryAssets)
            {
                libraryAsset.CopyTo(assetInformation, directoryToPutUpgradedAssets, _hardDriveStorage, _assetLibraryGate, _library30AssetUpgrader);
                // The pre-increment makes each report count the finished item; with 4 items the
                // reports are 25, 50, 75 and 100. An empty sequence never enters the loop, so no
                // division by zero happens, and an exception from CopyTo stops both copying and
                // reporting.
                progress?.Report(100 * ++currentAssetIndex / (double) libraryAssetsCount);
            }
        }
    }
}
