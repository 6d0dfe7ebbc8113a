/*
 * Turns asset-panel user actions into analytics events and sends them through the IAnalyticsGate
 * given at construction, all under the Assets category. Most public methods send one fixed event
 * with a single Track call. The see-all method builds its event name from a prefix plus the
 * caller's category. The two timeline methods share one helper that sends a custom-value event
 * carrying a premium flag, and the search method sends two events per call. The gate is the only
 * state and is not reassigned after construction.
 */
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using NeverTranslateNS;
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.Analytics
{
    public class AssetServiceAnalyticsEventTracker : IAssetServiceAnalyticsEventTracker
    {
        public AssetServiceAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            // A null gate fails here at construction, so every tracking method can call the gate
            // without checking it.
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void ClickedSeeAll(string category)
        {
            // No separator is added, so category "Clips" produces the event "See All -Clips"; a
            // null category leaves just the prefix, because string concatenation treats null as
            // empty.
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, SeeAllEventPrefix + category);
        }

        public void PaidAssetAddedToTimeline(string assetCategoryID, string assetID)
        {
            // Paid and free additions differ only in the IsPremium value that the shared helper
            // writes.
            AssetAddedToTimeline(true, assetCategoryID, assetID);
        }

        public void FreeAssetAddedToTimeline(string assetCategoryID, string assetID)
        {
            AssetAddedToTimeline(false, assetCategoryID, assetID);
        }

        private void AssetAddedToTimeline(bool paid, string assetCategoryID, string assetID)
        {
            // The custom data always carries the same three keys; the flag is written as the text
            // True or False because the dictionary only holds strings.
            var customData = new Dictionary<string, string>
            {
                [NeverTranslateClass.NeverTranslate("Category")] = assetCategoryID,
                [NeverTranslateClass.NeverTranslate("AssetID")] = assetID,
                [NeverTranslateClass.NeverTranslate("IsPremium")] = paid
                    ? NeverTranslateClass.NeverTranslate("True")
                    : NeverTranslateClass.NeverTranslate("False")
            };
            _analyticsGate.TrackWithCustomValue(
                AnalyticsCategoryTypes.Assets,
                AnalyticsEventTypes.Added_Asset_to_Timeline,
                customData
            );
        }

        public void ClickedMediaBinTab()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Clicked_Media_Bin_Tab);
        }

        public void ClickedAssetServiceTab()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Clicked_Asset_Tab);
        }

        public void ClickedLibraryTab()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Clicked_Library_Tab);
        }

        public void OpenDownloadManager()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Opened_Download_Manager);
        }

        public void LocateDownloadedAsset()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets,
                AnalyticsEventTypes.Clicked_on_Download_Manager_Asset);
        }

        public void DownloadedMoreAssets()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Clicked_on_Download_More_Assets);
        }

        public void ExecutedAssetSearch(AssetServiceViewContext assetServiceContext)
        {
            // Only ClosableMediaBin selects the media-bin event; every other context value falls
            // through to the asset-service event.
            var searchEvent = assetServiceContext == AssetServiceViewContext.ClosableMediaBin
                ? AnalyticsEventTypes.MediaBinAssetSearchExecuted // Media Bin Asset Search Executed
                : AnalyticsEventTypes.AssetServiceAssetSearchExecuted; // Asset Service Asset Search Executed;
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, searchEvent);

            // The generic search event is sent after the context-specific one on every call, so
            // one search is counted once in each event.
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Executed_Asset_Search);
        }

        public void PreviewAsset()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets, AnalyticsEventTypes.Clicked_Asset_Preview_Button);
        }

        public void PremiumAssetUpsellDisplayed()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets,
                AnalyticsEventTypes.Premium_Asset_Upsell_Displayed);
        }

        public void ChangedToFreeAssets()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Assets,
                AnalyticsEventTypes.Changed_Asset_Search_To_Free);
        }

        //slug to be the section = SeeAll - ObsaDex-Additional-Clip-Speeds
        private const string SeeAllEventPrefix = "See All -";
        private readonly IAnalyticsGate _analyticsGate;
    }
}
