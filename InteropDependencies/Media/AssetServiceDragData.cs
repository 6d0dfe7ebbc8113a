using System.Windows;

namespace InteropDependencies.Media
{
    /// <summary>
    /// An online asset being dragged: what its placeholder shows until the download is done, and
    /// where the asset is downloaded from.
    /// </summary>
    public class AssetServiceDragData
    {
        public string MetaDataIdentifier { get; set; }

        public string PlaceholderName { get; set; }

        /// <summary>
        /// Length of the placeholder in seconds.
        /// </summary>
        public double PlaceholderDuration { get; set; }

        public Size Dimensions { get; set; }

        public string DownloadUrl { get; set; }

        public string DownloadName { get; set; }

        public string AssetCategoryID { get; set; }

        public bool IsPaidAsset { get; set; }
    }
}
