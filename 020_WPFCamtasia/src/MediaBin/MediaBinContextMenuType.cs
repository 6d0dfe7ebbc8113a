/*
 * Kinds of media bin context menu, with None as the default value.
 */
namespace WPFCamtasia.MediaBin
{
    public enum MediaBinContextMenuType
    {
        None,
        MediaBin,
        CancelReverseVideo
    }
}
