/*
 * Checks which analytics events the asset-search tracker sends through the gate for each view
 * context.
 */
using Editor;
using WPFCommonFiles.Analytics;
using Xunit;

namespace UnitTests.Analytics
{
    public class AssetServiceAnalyticsTests
    {
        [Fact]
        public void ASearchFromTheClosableMediaBinCountsAsAMediaBinSearchAndAnyOtherAsAnAssetServiceSearch()
        {
            var gate = new AnalyticsGate();
            var tracker = new AssetServiceAnalyticsEventTracker(gate);

            tracker.ExecutedAssetSearch(AssetServiceViewContext.ClosableMediaBin);
            tracker.ExecutedAssetSearch(AssetServiceViewContext.FromSingleCategory);

            // Each search records two names in order: first the event for its context, then the
            // shared search event. Two searches therefore give four names, and FromSingleCategory
            // is the one context tried here other than the closable media bin.
            Assert.Equal(new[]
            {
                "Assets/MediaBinAssetSearchExecuted", "Assets/Executed_Asset_Search",
                "Assets/AssetServiceAssetSearchExecuted", "Assets/Executed_Asset_Search"
            }, gate.Tracked);
        }
    }
}
