/*
 * Lists five file groupings, from single media kinds up to AllVisual and All.
 */
namespace WPFCommonFiles.SupportedFileExtensions {
    public enum SupportedFileCategories {
        Image,
        Video,
        Audio,
        AllVisual,
        All
    }
}
