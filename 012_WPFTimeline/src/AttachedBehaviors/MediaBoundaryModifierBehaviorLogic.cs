/*
 * Drives one trim of a media clip's left or right edge, as a modifier that a boundary drag calls
 * in order: ModifyBegin once, ModifyCumulativeDelta on each move, then ModifyCompleted or
 * ModifyCanceled. Begin selects the clip if needed, registers a snap context at the edge's
 * starting time, and opens the trim with the trimmer context. Each delta is a total frame change
 * measured from the edge's starting time. When the snapline manager returns a snap point, that
 * total is replaced by a snapped value before being sent as one MediaTrim call. The final call
 * closes snapping and ends the trim.
 */
using System;
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFTimeline.Extensibility;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using static NeverTranslateNS.NeverTranslateClass;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    public class MediaBoundaryModifierBehaviorLogic : ITimelineMediaBoundaryModifier
    {
        private readonly DragPosition _dragPosition;
        private readonly IMediaMetadata _mediaMetadata;
        private readonly ISnaplineManager _snaplineManager;
        private readonly IMediaTrimmerAppContext _mediaTrimmerAppContext;

        /// <summary>
        /// Edge time recorded at the end of ModifyBegin, after any initial trim; snapped deltas are
        /// measured from it.
        /// </summary>
        private long _originalTrimEdgeGlobalTime;

        public MediaBoundaryModifierBehaviorLogic(DragPosition dragPosition, IMediaMetadata mediaMetadata, ISnaplineManager snaplineManager, IMediaTrimmerAppContext mediaTrimmerAppContext)
        {
            _dragPosition = dragPosition;
#pragma warning disable IDE1005 // Delegate invocation can be simplified.
            _mediaMetadata = mediaMetadata ?? throw new ArgumentNullException(nameof(mediaMetadata), NeverTranslate("MediaMetadata must not be null"));
            _snaplineManager = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager), NeverTranslate("SnaplineManager must not be null"));
            _mediaTrimmerAppContext = mediaTrimmerAppContext ?? throw new ArgumentNullException(nameof(mediaTrimmerAppContext), NeverTranslate("MediaTrimmer must not be null"));
#pragma warning restore IDE1005 // Delegate invocation can be simplified.
        }

        private SnapDragContextType GetSnapDragContextType()
        {
            return _dragPosition == DragPosition.Left
                ? SnapDragContextType.TrimMediaLeft
                : SnapDragContextType.TrimMediaRight;
        }

        /// <summary>
        /// Frames the clip reaches past its visible range on the dragged side. On the left, a
        /// VisibleStartTime of -12 gives 12 and 5 gives 0; on the right, a VisibleEndOffset of -8
        /// or 8 gives 8.
        /// </summary>
        private long CalculateFramesThatExtendPastGroup()
        {
            return _dragPosition == DragPosition.Left
                ? Math.Max(0, -_mediaMetadata.VisibleStartTime)
                : Math.Abs(_mediaMetadata.VisibleEndOffset);
        }

        /// <summary>
        /// Global time of the dragged edge, either the start or start plus Duration; for example,
        /// start 300 and duration 120 give 420 for the right edge.
        /// </summary>
        private long GetTrimEdgeTime()
        {
            return _dragPosition == DragPosition.Left
                ? _mediaMetadata.GlobalStartTime
                : _mediaMetadata.GlobalStartTime + _mediaMetadata.Duration;
        }

        public void ModifyBegin(bool isShiftDown)
        {
            // An unselected clip is selected first, passing along whether Util reports the
            // multiple-selection key as down.
            if (!_mediaMetadata.IsSelected)
            {
                _mediaMetadata.SetIsSelected(true, Util.IsMultipleSelectionKeyDown());
            }

            var snapDragContext = new SnapDragContext
            {
                DragContextType = GetSnapDragContextType(),
                ObjectId = _mediaMetadata.MediaId,
                TrackId = _mediaMetadata.TrackId,
                InitialTime = GetTrimEdgeTime()
            };

            _snaplineManager.PrepareDragContext(snapDragContext);
            _mediaTrimmerAppContext.StartMediaTrim(_mediaMetadata.MediaId, _dragPosition);
            var framesThatExtendPastGroup = CalculateFramesThatExtendPastGroup();
            // When the clip reaches past its visible range, a trim by that many frames is sent at
            // once, before any mouse movement.
            if (framesThatExtendPastGroup > 0)
            {
                _mediaTrimmerAppContext.MediaTrim(_mediaMetadata.MediaId,
                    framesThatExtendPastGroup,
                    _dragPosition);
            }

            // Read after that trim, so the starting time already includes it.
            _originalTrimEdgeGlobalTime = GetTrimEdgeTime();
        }

        private long AdjustPositionForTrimDirection(long frameOffset)
        {
            return _dragPosition == DragPosition.Left
                ? frameOffset
                : -frameOffset;
        }

        /// <summary>
        /// The argument counts frames since the drag began, not since the previous call.
        /// </summary>
        public void ModifyCumulativeDelta(long totalFramesChangedDuringCurrentModification)
        {
            // Snapping is tried only while the dragged edge lies in the visible range; otherwise
            // any shown snaplines are cleared and the raw delta is used.
            var isTrimEdgeVisible = _dragPosition == DragPosition.Left
                ? _mediaMetadata.VisibleStartTime >= 0
                : _mediaMetadata.IsMediaEndInVisibleRange();
            if (isTrimEdgeVisible)
            {
                var timeAtCurrentTrimEdge = GetTrimEdgeTime();
                var snapContext = _snaplineManager.GetDragSnapPointsAtTime(timeAtCurrentTrimEdge);
                if (snapContext != null)
                {
                    // An offset of 0 means the edge already sits on a snap point, so the call
                    // returns without sending a trim.
                    if (snapContext.Value.Offset == 0)
                    {
                        return;
                    }

                    // Snapped total is edge time plus offset minus starting time; for example,
                    // starting 100, current 130 and offset -5 give 25.
                    totalFramesChangedDuringCurrentModification =
                        timeAtCurrentTrimEdge + snapContext.Value.Offset - _originalTrimEdgeGlobalTime;
                }
            }
            else
            {
                _snaplineManager.ClearSnaplines();
            }

            // Left keeps the sign and right flips it, so 25 becomes -25 for a right-edge drag.
            totalFramesChangedDuringCurrentModification = AdjustPositionForTrimDirection(totalFramesChangedDuringCurrentModification);

            _mediaTrimmerAppContext.MediaTrim(_mediaMetadata.MediaId,
                totalFramesChangedDuringCurrentModification,
                _dragPosition);
        }

        /// <summary>
        /// Snapping is finished before the trim ends; this path passes true to EndMediaTrim, while
        /// ModifyCanceled passes false.
        /// </summary>
        public void ModifyCompleted()
        {
            _snaplineManager.FinishSnappedDragging();
            _mediaTrimmerAppContext.EndMediaTrim(_mediaMetadata.MediaId,
                _dragPosition, true);
        }

        public void ModifyCanceled()
        {
            _snaplineManager.FinishSnappedDragging();
            _mediaTrimmerAppContext.EndMediaTrim(_mediaMetadata.MediaId,
                _dragPosition, false);
        }
    }
}
