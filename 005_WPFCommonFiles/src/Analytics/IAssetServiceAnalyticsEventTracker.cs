/*
 * Declares the asset library analytics calls: tab clicks, see-all, search, preview, upsell
 * display, switching to free assets, and asset additions.
 */
namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records asset library use.
    /// </summary>
    public interface IAssetServiceAnalyticsEventTracker
    {
        void ClickedSeeAll(string category);
        /// <summary>
        /// Paid and free additions are separate calls with the same arguments, so the caller
        /// decides which one applies.
        /// </summary>
        void PaidAssetAddedToTimeline(string assetCategoryID, string assetID);
        void FreeAssetAddedToTimeline(string assetCategoryID, string assetID);
        void ClickedMediaBinTab();
        void ClickedAssetServiceTab();
        void ClickedLibraryTab();
        void ExecutedAssetSearch(AssetServiceViewContext assetServiceContext);
        void PreviewAsset();
        void PremiumAssetUpsellDisplayed();
        void ChangedToFreeAssets();
    }
}
