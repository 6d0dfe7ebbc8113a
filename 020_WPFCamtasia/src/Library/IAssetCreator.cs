/*
 * Builds an asset from one AssetViewModel and the set of user library view models.
 */
using System.Collections.Generic;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface IAssetCreator
    {
        void CreateAssetFromSelection(AssetViewModel libraryViewModel, IEnumerable<AssetViewModel> userLibraries);
    }
}
