namespace SharedManagedTypes.SupportedFileExtensions
{
    /// <summary>
    /// The kind of file a drop target takes. The file selector's drop behavior reads VisualMedia,
    /// StaticVisualMedia, StaticImage, Video and Audio; the replace-media behavior reads
    /// ImageVideo, VideoImage, Image, Video and Audio.
    /// </summary>
    public enum SupportedFileCategories
    {
        VisualMedia,
        StaticVisualMedia,
        StaticImage,
        ImageVideo,
        VideoImage,
        Image,
        Video,
        Audio
    }
}
