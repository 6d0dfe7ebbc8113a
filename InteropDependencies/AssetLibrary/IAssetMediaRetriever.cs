using System.Collections.Generic;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Gives the media files an asset is made of, so a drag of an asset can stand for its files.
    /// </summary>
    public interface IAssetMediaRetriever
    {
        IEnumerable<string> GetSourceFilePathsForAsset(string assetPath);
    }
}
