/*
 * Plain settable data for a downloaded asset: its file path, metadata identifier, category, name
 * and paid flag.
 */
namespace WPFCommonFiles.AssetService
{
    public class AssetDownloadData
    {
        public string DownloadedFilePath { get; set; }
        public string MetaDataIdentifier { get; set; }
        public string AssetCategoryID { get; set; }
        public string AssetName { get; set; }
        public bool IsPaidAsset { get; set; }
    }
}
