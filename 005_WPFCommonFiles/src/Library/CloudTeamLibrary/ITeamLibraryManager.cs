/*
 * Puts team library assets on the timeline. AddAssetsToTimeline takes a batch of AssetViewModels,
 * and AddTeamAssetPlaceholder inserts a sized, timed placeholder on a given track at a position
 * and returns the created ids. DropFromTeamAssetHandlerAsync works from a file path, a hash and an
 * identifier.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using InteropDependencies;
using CreatedObjectIds = WPFCommonFiles.DataTypes.CreatedObjectIds;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public interface ITeamLibraryManager
    {
        void AddAssetsToTimeline(IEnumerable<AssetViewModel> teamAssets);
        /// <summary>
        /// The CreatedObjectIds alias pins the return type to the DataTypes namespace.
        /// </summary>
        CreatedObjectIds AddTeamAssetPlaceholder(string itemName,
                                                 string identifier,
                                                 double placeholderDurationInSeconds,
                                                 Size itemDimensions,
                                                 ObjectId trackId,
                                                 long trackPosition);
        Task DropFromTeamAssetHandlerAsync(string assetFilePath, string assetHash, string assetIdentifier);
    }
}
