using System;
using System.Windows;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using NeverTranslateNS;
using WPFCommonFiles.Input;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Turns clip-edge drags into trim calls on the media manager, with snapping applied to the
    /// dragged edge in global time.
    /// </summary>
    public class MediaBoundaryModifier : IMediaBoundaryModifier
    {
        public MediaBoundaryModifier(ISnaplineManager snaplineManager, IMediaManager mediaManager)
        {
            _snaplineManager =
                snaplineManager
                ?? throw new ArgumentNullException(nameof(snaplineManager),
                    NeverTranslateClass.NeverTranslate("SnaplineManager must not be null"));
            _mediaManager =
                mediaManager
                ?? throw new ArgumentNullException(nameof(mediaManager),
                    NeverTranslateClass.NeverTranslate("MediaManager must not be null"));
        }

        /// <summary>
        /// This method gets the corresponding SnapDragContextType based on the drag position.
        /// </summary>
        /// <param name="dragPosition">This is the drag position. It could be either DragPosition.Left for dragging from the left of the media or DragPosition.Right for dragging from the right of the media.</param>
        /// <returns></returns>
        private SnapDragContextType GetSnapDragContextType(DragPosition dragPosition)
        {
            return dragPosition == DragPosition.Left ? SnapDragContextType.TrimHead : SnapDragContextType.TrimTail;
        }
        /// <summary>
        /// This is a helper method which gets the media edge time based on the drag position.
        /// </summary>
        /// <param name="dragPosition">It could be either DragPosition.Left for dragging from the left of the media or DragPosition.Right for dragging from the right of the media.</param>
        /// <param name="mediaMetadata"></param>
        /// <returns></returns>
        private long GetTrimEdgeTime(DragPosition dragPosition, IMediaMetadata mediaMetadata)
        {
            checked
            {
                // The left edge is the global start; the right edge is start plus duration.
                return dragPosition == DragPosition.Left ? mediaMetadata.GlobalStartTime : mediaMetadata.GlobalStartTime + mediaMetadata.Duration;
            }
        }

        /// <summary>
        /// The edge time is prepared for snapping before StartMediaTrim and saved after it;
        /// ModifyCumulativeDelta measures snapped deltas from that saved time.
        /// </summary>
        public void ModifyBegin(bool isShiftDown, DragPosition dragPosition, IMediaMetadata mediaMetadata)
        {
            // if this media isn't already selected, then select it
            if (!mediaMetadata.IsSelected)
            {
                // Selecting an unselected clip keeps other selected clips only when the
                // multi-select key is held.
                bool isMultiSelectKeyDown = KeyboardUtil.IsMultipleSelectionKeyDown();
                bool isSelected = true;
                bool isMultiSelect = isMultiSelectKeyDown;
                mediaMetadata.SetIsSelected(isSelected, isMultiSelect);
            }

            var snapDragContext = new SnapDragContext
            {
                DragContextType = GetSnapDragContextType(dragPosition),
                ObjectId = mediaMetadata.MediaId,
                TrackId = mediaMetadata.TrackId,
                InitialTime = GetTrimEdgeTime(dragPosition, mediaMetadata)
            };
            _snaplineManager.PrepareDragContext(snapDragContext);

            _mediaManager.StartMediaTrim(mediaMetadata.MediaId, dragPosition);
            _originalTrimEdgeGlobalTime = GetTrimEdgeTime(dragPosition, mediaMetadata);
        }

        private long _originalTrimEdgeGlobalTime;
        /// <summary>
        /// This method changes the time direction so that a drag from the left has a 
        /// le adTime that is positive and a drag from the right has a leadTime that is
        /// negative.
        /// </summary>
        /// <param name="trimTime">This is a time delta value between the time before modification and the time after modification.</param>
        /// <param name="dragPosition">It could be either DragPosition.Left for dragging from the left of the media or DragPosition.Right for dragging from the right of the media.</param>
        /// <returns></returns>
        private long AdjustPositionForTrimDirection(long trimTime, DragPosition dragPosition)
        {
            checked
            {
                // Negating the delta for right-edge drags means a rightward move on the tail
                // shrinks the trim amount passed on. For example, +5 becomes -5.
                return dragPosition == DragPosition.Left ? trimTime : 0 - trimTime;
            }
        }

        /// <summary>
        /// The incoming delta is cumulative since ModifyBegin, not since the previous call.
        /// </summary>
        public void ModifyCumulativeDelta(long totalTimeDeltaDuringCurrentModification, Point mousePosition, DragPosition dragPosition, IMediaMetadata mediaMetadata)
        {
            // Handle offscreen media modification.
            bool isMediaEdgeInVisibleRange;
            checked
            {
                // The left edge counts as visible when VisibleStartTime is not negative; the right
                // edge uses the clip's own end test.
                isMediaEdgeInVisibleRange = dragPosition == DragPosition.Left ? mediaMetadata.VisibleStartTime >= 0 : mediaMetadata.IsMediaEndInVisibleRange();
            }
            if (isMediaEdgeInVisibleRange)
            {
                checked
                {
                    var originalTrimEdgeTime = GetTrimEdgeTime(dragPosition, mediaMetadata);
                    var snapResult = _snaplineManager.GetDragSnapPointsAtTime(originalTrimEdgeTime,
                        mousePosition);
                    if (snapResult.HasValue)
                    {
                        if (snapResult.Value.Offset == 0L)
                            return;
                        // When snapping, the cumulative delta is rebuilt as the snapped edge time
                        // minus the edge time saved at ModifyBegin. For example, an edge at 1000
                        // with offset 40 and an original edge of 900 gives 140. A zero offset
                        // skips this update.
                        totalTimeDeltaDuringCurrentModification = originalTrimEdgeTime + snapResult.Value.Offset -
                                                                  _originalTrimEdgeGlobalTime;
                    }
                }
            }
            else
            {
                _snaplineManager.ClearSnaplines();
            }

            totalTimeDeltaDuringCurrentModification =
                AdjustPositionForTrimDirection(totalTimeDeltaDuringCurrentModification, dragPosition);
            _mediaManager.MediaTrim(mediaMetadata.MediaId, totalTimeDeltaDuringCurrentModification, dragPosition);
        }

        public void ModifyCompleted(DragPosition dragPosition, IMediaMetadata mediaMetadata)
        {
            _snaplineManager.FinishSnappedDragging();
            _mediaManager.EndMediaTrim(mediaMetadata.MediaId, dragPosition);
        }

        /// <summary>
        /// Cancel performs the same ending calls as completion; the trim made so far is ended
        /// rather than reverted here.
        /// </summary>
        public void ModifyCanceled(DragPosition dragPosition, IMediaMetadata mediaMetadata)
        {
            _snaplineManager.FinishSnappedDragging();
            _mediaManager.EndMediaTrim(mediaMetadata.MediaId, dragPosition);
        }

        private readonly ISnaplineManager _snaplineManager;
        private readonly IMediaManager _mediaManager;
    }
}
