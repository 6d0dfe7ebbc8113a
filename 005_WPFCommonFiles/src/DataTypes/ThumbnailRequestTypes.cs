/*
 * String tags for thumbnail requests, one per requesting source. Each value is its constant's name
 * with the trailing "RequestSource" removed, so all six tags differ and a consumer can tell
 * sources apart by plain string comparison.
 */
namespace WPFCommonFiles.DataTypes;

public static class ThumbnailRequestTypes
{
    public const string PropertiesPanelViewModel_MarkersThumbnailRequestSource = "PropertiesPanelViewModel_MarkersThumbnail";
    public const string PropertiesPanelViewModel_TimelineThumbnailRequestSource = "PropertiesPanelViewModel_TimelineThumbnail";

    public const string ExportFrameAs_TimelineThumbnailRequestSource = "ExportFrameAs_TimelineThumbnail";
    public const string CZoomView_TimelineThumbnailRequestSource = "CZoomView_TimelineThumbnail";
    public const string TimelineViewModel_MediaThumbnailRequestSource = "TimelineViewModel_MediaThumbnail";

    public const string QuickProperties_VisualPropertyThumbnailRequestSource = "QuickProperties_VisualPropertyThumbnail";
}
