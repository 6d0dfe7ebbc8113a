using System.Threading.Tasks;

namespace WPFCommonFiles.Library
{
    /// <summary>
    /// Progress reported includes existingProgressBeforeOperation, so chained steps report a single
    /// running total.
    /// </summary>
    public interface ILibraryFileCopier
    {
        // existingProgressBeforeOperation is a number that is considered as an 'initial progress'. It is used when this one is called
        // in a chain and some of the work has been performed before CopyAssetsToLibraryFolderAsync is called and we need to include
        // that previous operations progress in the total progress of the current operation.
        // translateAssetNames = true would require the specified culturecode argument.
        Task CopyAssetsToLibraryFolderAsync(string sourceFolder, string destFolder, System.IProgress<double> progress = null, double existingProgressBeforeOperation = 0, string cultureCode = "", bool translateAssetNames = false);
    }
}
