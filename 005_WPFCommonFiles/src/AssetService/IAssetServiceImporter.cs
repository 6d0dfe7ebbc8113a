/*
 * Declares importing an asset asynchronously, either fresh from its view model or into a
 * placeholder already on the timeline. Beside these sit synchronous helpers that add placeholders
 * and derive the placeholder name, trimmed asset name and duration. Both placeholder overloads
 * return CreatedObjectIds. The second takes everything explicitly: name, metadata identifier,
 * duration in seconds, size, track and track position.
 */
using SystemInterface.IO;
using InteropDependencies;
using InteropDependencies.Timeline;
using InteropDependencies.MediaBin;
using InteropDependencies.Media;
using InteropDependencies.AssetLibrary;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using InteropDependencies.Registry;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCommonFiles.AssetService
{
    public interface IAssetServiceImporter
    {
        Task ImportAssetAsync(AssetViewModel assetVM);
        Task ImportAssetForExistingPlaceholderAsync(string metaDataIdentifier, string assetServiceDownloadPath, string assetCategoryID, string assetName, bool isPaidAsset);
        CreatedObjectIds AddAssetPlaceholder(AssetViewModel assetVM);
        CreatedObjectIds AddAssetPlaceholder(string placeholderName, string metaDataIdentifier, double durationInSeconds, System.Windows.Size dimensions, ObjectId trackId, long trackPosition);
        string GetTrimmedAssetName(AssetViewModel assetVM);
        string GetPlaceholderName(AssetViewModel assetVM);
        double GetPlaceholderDuration(AssetViewModel assetVM);
    }
}
