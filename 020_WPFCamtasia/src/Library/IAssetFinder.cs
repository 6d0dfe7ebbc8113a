/*
 * Lookups that return one AssetViewModel: by id, with or without a given item set, by path, the
 * first non-folder item, or the first match of an AssetFinderFunction.
 */
using System;
using System.Collections.Generic;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
	public interface IAssetFinder
	{
		AssetViewModel FindAssetWithAssetId(Guid assetId);
		AssetViewModel FindAssetWithPath(IEnumerable<AssetViewModel> items, string assetPath);
		AssetViewModel FindNonFolderAsset(IEnumerable<AssetViewModel> items);
		AssetViewModel FindAssetWithAssetId(IEnumerable<AssetViewModel> items, Guid assetId);
		AssetViewModel FindFirstAssetRecursive(IEnumerable<AssetViewModel> items, AssetFinderFunction finderFunc);
	}
}
