using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using System.Windows;

namespace WPFTimeline.ViewModel.SnaplineViewModel
{
    /// <summary>
    /// Contract for snapping during drags; each session begins with PrepareDragContext.
    /// </summary>
    public interface ISnaplineManager
    {
        /// <summary>
        /// Prepares the drag for snapping.
        /// </summary>
        /// <param name="context"></param>
        void PrepareDragContext(SnapDragContext context);

        /// <summary>
        /// Builds and returns a <see cref="SnapContext"/>. Returns a <c>null</c> if
        /// there is nothing to snap to.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        SnapContext? GetDragSnapPointsAtTime(long time, Point mousePosition);

        /// <summary>
        /// Returns snap points for dragging the playhead, or null when there is nothing to snap to.
        /// </summary>
        SnapContext? GetDragSnapPointsForPlayheadAtTime(long time, Point mousePosition);

        /// <summary>
        /// Gets drag points for only the selected media.
        /// </summary>
        /// <returns></returns>
        SnapContext? GetDragSnapPointsOnSelectedMedia(Point mousePosition);

        /// <summary>
        /// Gets drag points for only the dragging animations.
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        SnapContext? GetDragSnapPointsOnDraggingAnimations(Point mousePosition);

        /// <summary>
        /// Call this when an editable snap session has ended. Should be called on any event
        /// that would exit the current workflow the user is in.
        /// </summary>
        void ClearSnaplines();

        /// <summary>
        /// Call this when a media-based snap session has ended
        /// </summary>
        void FinishSnappedDragging();

        /// <summary>
        /// Releases resources; call this when discarding the manager.
        /// </summary>
        void Dispose();
    }
}
