/*
 * Searches a tree of asset view models depth-first for the first item matching a predicate. Thin
 * wrappers match by asset id, by path, or any non-folder asset. One overload searches the injected
 * library items view model's top-level items.
 */
using System;
using System.Collections.Generic;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
	public class AssetFinder : IAssetFinder
	{
		private readonly ILibraryItemsViewModel _libraryItemsViewModel;

		public AssetFinder(ILibraryItemsViewModel libraryItemsViewModel)
		{
			_libraryItemsViewModel = libraryItemsViewModel ?? throw new ArgumentNullException(nameof(libraryItemsViewModel));
		}

		/// <summary>
		/// Pre-order search: each item is tested before its children, and its whole subtree is
		/// searched before the next sibling. So a matching parent wins over a matching child, and
		/// an earlier branch wins over a later one.
		/// </summary>
		public AssetViewModel FindFirstAssetRecursive(IEnumerable<AssetViewModel> items, AssetFinderFunction finderFunc)
		{
			foreach (var item in items)
			{
				if (finderFunc(item))
				{
					return item;
				}
				// try children
				var match = FindFirstAssetRecursive(item.Children, finderFunc);
				if (match != null)
				{
					return match;
				}
			}
			return null;
		}

		public AssetViewModel FindAssetWithAssetId(IEnumerable<AssetViewModel> items, Guid assetId)
		{
			// An empty Guid returns null at once, without walking the tree.
			if (assetId.Equals(Guid.Empty))
			{
				return null;
			}
			AssetFinderFunction finderFunc = assetVM => !assetVM.IsFolder && assetVM.AssetId.Equals(assetId);
			return FindFirstAssetRecursive(items, finderFunc);
		}

		public AssetViewModel FindNonFolderAsset(IEnumerable<AssetViewModel> items)
		{
			AssetFinderFunction finderFunc = assetVM => !assetVM.IsFolder;
			return FindFirstAssetRecursive(items, finderFunc);
		}

		public AssetViewModel FindAssetWithPath(IEnumerable<AssetViewModel> items, string assetPath)
		{
			// Paths are compared case-insensitively under the current culture, so "Lib\Intro"
			// matches "lib\intro".
			AssetFinderFunction finderFunc = assetVM => assetVM.FullItemPath.Equals(assetPath, StringComparison.CurrentCultureIgnoreCase);
			return FindFirstAssetRecursive(items, finderFunc);
		}
		public AssetViewModel FindAssetWithAssetId(Guid assetId)
		{
			return FindAssetWithAssetId(_libraryItemsViewModel.Items, assetId);
		}
	}
}
