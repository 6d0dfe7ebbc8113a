/*
 * Transition file and folder names, and the preview size.
 */
namespace WPFCamtasia.Transitions
{
    public static class TransitionDefines
    {
        public const string TransitionPreviewLeftMediaName = "trans_from.png";

        public const string TransitionPreviewRightMediaName = "trans_to.png";

        public const string TransitionsDirectoryName = "Transitions";

        public const string ThumbnailCacheDirectoryName = "Thumbnails";

        /// <summary>
        /// Width and height are 240 and 128, a ratio of 15 to 8.
        /// </summary>
        public const int PreviewWidth = 240;
        public const int PreviewHeight = 128;
    }
}
