/*
 * Looks up a localized display name for an asset in the resource strings, falling back to the
 * given name. The folder extension is removed before the lookup and added back to the translation.
 */
using WPFElementsRes.Properties;

namespace WPFCamtasia.Library
{
    public class ResourceAssetNameTranslator : IAssetNameTranslator
    {
        private const string _resourceNamePrefix = "IDS_AssetNameTranslation_";

        public string Translate(string assetName)
        {
            var isAssetFolder = LibraryHelper.HasAssetFolderExtension(assetName);
            var assetNameWithoutExtension = LibraryHelper.RemoveAssetFolderExtension(assetName);

            var resourceKey = SanitizeStringForResourceId(assetNameWithoutExtension);
            var translation = Resources.ResourceManager.GetString(_resourceNamePrefix + resourceKey);
            
            if (isAssetFolder)
            {
                translation = LibraryHelper.AddAssetFolderExtension(translation);
            }

            // A missing or blank translation returns the original name unchanged.
            return string.IsNullOrWhiteSpace(translation) ? assetName : translation!;
        }

        /// <summary>
        /// Spaces, hyphens and dots become underscores, e.g. "My Asset-1" gives the key suffix
        /// "My_Asset_1".
        /// </summary>
        private static string SanitizeStringForResourceId(string assetName) => assetName.Replace(" ", "_").Replace("-", "_").Replace(".", "_");
    }
}
