/*
 * Contract for changing a media item's boundary in phases: begin, repeated cumulative deltas, then
 * completed or canceled, each given the drag position and the media's metadata.
 */
using InteropDependencies.Timeline;
using System.Windows;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    public interface IMediaBoundaryModifier
    {
        void ModifyBegin(bool isShiftDown, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        /// <summary>
        /// The time delta is a running total for the current modification.
        /// </summary>
        void ModifyCumulativeDelta(long totalTimeDeltaDuringCurrentModification, Point mousePosition, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void ModifyCompleted(DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void ModifyCanceled(DragPosition dragPosition, IMediaMetadata mediaMetadata);
    }
}
