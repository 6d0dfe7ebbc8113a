/*
 * Copies library assets between folders, optionally reporting progress, starting from an existing
 * progress value, and translating names.
 */
using System;
using System.Threading.Tasks;

namespace WPFCamtasia.Library
{
    public interface ILibraryFileCopier
    {
        Task CopyAssetsToLibraryFolderAsync(string sourceFolder, string destFolder, IProgress<double> progress = null, double existingProgressBeforeOperation = 0, string cultureCode = "", bool translateAssetNames = false);
    }
}
