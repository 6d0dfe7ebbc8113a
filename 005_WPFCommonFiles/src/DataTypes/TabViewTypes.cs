// ReSharper disable CheckNamespace

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The twelve members take implicit values 0 through 11 in declaration order, so inserting or
    /// reordering one shifts the value of every later member.
    /// </summary>
    public enum TabViewTypes
    {
        TabViewClipBin,
        TabViewAssetLibrary,
        TabViewCallouts,
        TabViewZoomNPan,
        TabViewAudio,
        TabViewTransitions,
        TabViewQuizzing,
        TabViewCursorEffects,
        TabViewVisualProperties,
        TabViewVoiceNarration,
        TabViewRecordCamera,
        TabViewCaptions,
    }
}
