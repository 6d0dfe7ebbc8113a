/*
 * Contract for changing a media edge through a begin, cumulative-delta, then completed or canceled
 * sequence, each keyed by drag position and metadata.
 */
using InteropDependencies.Timeline;
using System.Windows;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ExtendFrame
{
    public interface IMediaEdgeModifier
    {
        void ModifyBegin(bool isShiftDown, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        /// <summary>
        /// The delta is a running total for the current modification.
        /// </summary>
        void ModifyCumulativeDelta(long totalTimeDeltaDuringCurrentModification, Point mousePosition, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void ModifyCompleted(DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void ModifyCanceled(DragPosition dragPosition, IMediaMetadata mediaMetadata);
    }
}
