using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// Plugins can interact with certain Timeline concepts (such as media) by implementing
    /// methods corresponding to the operations they want to perform or gain notification
    /// about (e.g. Trim). This interface defines the methods Timeline provides that can
    /// be consumed by plugins.
    /// </summary>
    public interface IMediaTrimmerAppContext : IAppContext
    {
        /// <summary>
        /// Called when user begins a trim operation on some media. An indication is given as to which edge is being edited.
        /// </summary>
        /// <param name="mediaId"></param>
        /// <param name="dragPosition"></param>
        void StartMediaTrim(ObjectId mediaId, DragPosition dragPosition);

        /// <summary>
        /// Called during the trim operation to let the plugin know the media is being adjusted.
        /// </summary>
        /// <param name="mediaId"></param>
        /// <param name="offset"></param>
        /// <param name="dragPosition"></param>
        void MediaTrim(ObjectId mediaId, long offset, DragPosition dragPosition);

        /// <summary>
        /// Called after the trim operation has completed. An indication is given as to whether
        /// or not the trim was completed successfully (was it cancelled or not)? 
        /// </summary>
        /// <param name="mediaId"></param>
        /// <param name="dragPosition"></param>
        /// <param name="success">True if the trim was completed successfully, otherwise false</param>
        void EndMediaTrim(ObjectId mediaId, DragPosition dragPosition, bool success);
    }
}
