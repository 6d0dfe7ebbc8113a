namespace WPFCamtasia.Transitions
{
    /// <summary>
    /// This interface will fetch folder paths into local variables. It should not be burned in for obvious reasons (not testable, could change in the future, etc.)
    /// </summary>
    public interface ITransitionPathProvider
    {
        /// <summary>
        /// Paths of the left and right images used in transition previews.
        /// </summary>
        string PreviewLeftMediaPath { get; }
        string PreviewRightMediaPath { get; }
        /// <summary>
        /// Folder that caches rendered thumbnails.
        /// </summary>
        string ThumbnailCacheDirectoryPath { get; }
    }
}
