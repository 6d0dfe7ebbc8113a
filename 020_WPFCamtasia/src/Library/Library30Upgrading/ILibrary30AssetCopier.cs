/*
 * Declares the contract for copying a built asset tree, with its package info, into a target
 * folder while reporting progress.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.AssetLibrary;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public interface ILibrary30AssetCopier
    {
        void CopyOverAssets(IEnumerable<Asset30BaseItem> libraryAssets, IEnumerable<Asset30Info> assetInformation, string directoryToPutUpgradedAssets, IProgress<double> progress);
    }
}
