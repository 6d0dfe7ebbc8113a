/*
 * Source of scroll-viewer and playhead data for zoom logic, and sink for the recomputed horizontal
 * offset.
 */
using System.Windows.Controls;

namespace WPFTimeline.AttachedBehaviors
{
    public interface IZoomOnPlayheadDataProvider
    {
        bool GetIsDraggingNavigator();
        void SetUpdatedScrollViewerHorizontalOffset(double newOffset);
        ZoomOnPlayheadData GetData();
    }
}
