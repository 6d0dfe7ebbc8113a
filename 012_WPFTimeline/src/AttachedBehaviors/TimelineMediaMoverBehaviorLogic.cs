/*
 * Holds the drag, click and selection rules for moving timeline media or a transition's media,
 * free of WPF visuals. A drag runs as HandleDragStarted, then HandleDragDelta for each move, then
 * HandleDragCompleted. Those steps drive the media dragger, snaplines, and the ripple insert and
 * replace drop zones. The ActiveDrag record shared through IActiveDragProvider lets a drag outlive
 * one instance. HandleLoaded on a reattached instance marks that record to be kept running and
 * raises RestartDrag. Per-instance flags record the selection before the drag, any movement, and
 * any double-click. Completion uses these flags to decide whether the gesture was a click that
 * changes selection.
 */
using System;
using System.Linq;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Input;
using WPFTimeline.Interfaces;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using Point = System.Windows.Point;
using WPFCommonFiles.Drags;
using KeyboardUtil = WPFCommonFiles.Input.KeyboardUtil;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineMediaMoverBehaviorLogic
    {
        private readonly IRippleInsertResolver _rippleInsertResolver;
        private readonly IReplaceMediaResolver _replaceMediaResolver;
        private readonly IMediaManager _mediaManager;
        private readonly ISnaplineManager _snaplineManager;
        private readonly IMediaProvider _mediaProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IMediaDragger _mediaDragger;
        private readonly IDragState _dragState;
        private readonly IMediaMoverTargetCalculator _mediaMoverTargetCalculator;
        private readonly IActiveDragProvider _activeDragProvider;
        /// <summary>
        /// Selection states captured at drag start. With the multi-selection key held, a click
        /// toggles from these values.
        /// </summary>
        private bool _mediaWasSelected;
        private bool _transitionWasSelected;
        /// <summary>
        /// Set on the first delta. A completion without any delta counts as a click.
        /// </summary>
        private bool _movedDuringDrag;
        /// <summary>
        /// While set, drag start and delta do nothing and completion skips ending the dragger. Only
        /// HandleDragCompleted clears it.
        /// </summary>
        private bool _doubleClickOccurred;

        /// <summary>
        /// Raised from HandleLoaded so the hosting behavior can start a fresh drag on the
        /// reattached thumb.
        /// </summary>
        public event EventHandler<EventArgs> RestartDrag;

        /// <summary>
        /// All ten collaborators are required. Any null throws ArgumentNullException before the
        /// instance exists.
        /// </summary>
        public TimelineMediaMoverBehaviorLogic(IRippleInsertResolver rippleInsertResolver, 
            IReplaceMediaResolver replaceMediaResolver, 
            IMediaManager mediaManager,
            ISnaplineManager snaplineManager,
            IMediaProvider mediaProvider,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IMediaDragger mediaDragger,
            IDragState dragState,
            IMediaMoverTargetCalculator mediaMoverTargetCalculator,
            IActiveDragProvider activeDragProvider)
        {
            _rippleInsertResolver = rippleInsertResolver ?? throw new ArgumentNullException(nameof(rippleInsertResolver));
            _replaceMediaResolver = replaceMediaResolver ?? throw new ArgumentNullException(nameof(replaceMediaResolver));
            _mediaManager = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));
            _snaplineManager = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _mediaDragger = mediaDragger ?? throw new ArgumentNullException(nameof(mediaDragger));
            _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
            _mediaMoverTargetCalculator = mediaMoverTargetCalculator ?? throw new ArgumentNullException(nameof(mediaMoverTargetCalculator));
            _activeDragProvider = activeDragProvider ?? throw new ArgumentNullException(nameof(activeDragProvider));
        }
      
        /// <summary>
        /// Returns false, leaving the event unhandled, when there is no media or a double-click is
        /// pending.
        /// </summary>
        public bool HandleDragStarted(MediaViewModelBase mediaBeingMoved, TransitionViewModel transitionDoingMove, Point initialDragPosition, Point mediaRelativeMousePosition)
        {
            if (mediaBeingMoved == null || _doubleClickOccurred)
            {
                return false;
            }

            _mediaWasSelected = mediaBeingMoved.IsSelected;
            _transitionWasSelected = transitionDoingMove?.IsSelected ?? false;
            _movedDuringDrag = false;

            ActiveDrag dragInfo = _activeDragProvider.ActiveDrag;
            // If the active drag is for this same media, this is a restart after reattachment.
            // Clearing KeepDraggerRunning lets the coming completion end the drag. An active drag
            // for other media is left untouched, and no new one is made.
            if (dragInfo != null && dragInfo.MediaBeingMoved == mediaBeingMoved)
            {
                dragInfo.KeepDraggerRunning = false;
            }
            else if (dragInfo == null)
            {
                dragInfo = new ActiveDrag();
                _activeDragProvider.ActiveDrag = dragInfo;

                // Media uses the thumb's start offsets, while transitions use the mouse position
                // inside the media visual. Each delta turns its X into a time offset that is
                // subtracted from the mouse time.
                dragInfo.InitialDragPoint = transitionDoingMove == null ? initialDragPosition : mediaRelativeMousePosition;
                dragInfo.MediaBeingMoved = mediaBeingMoved;

                if (transitionDoingMove == null)
                {
                    // Transition drags skip this step. Their dragger starts on the first delta, so
                    // a plain click on a transition never starts one.
                    dragInfo.DragStarted = _mediaDragger.StartDrag(mediaBeingMoved);
                }

                // Each delta adds this keyframe panel height to the mouse Y.
                dragInfo.VerticalDragOffset = mediaBeingMoved.KeyframePanelHeight;
            }

            // Prepared on every drag start, restarts included. Snapping is measured from the
            // media's current start time on its track.
            _snaplineManager.PrepareDragContext(new SnapDragContext()
            {
                DragContextType = SnapDragContextType.Media,
                ObjectId = mediaBeingMoved.MediaId,
                TrackId = mediaBeingMoved.TrackId,
                InitialTime = mediaBeingMoved.MediaTimeDetails.StartTimeOnTrack,
            });

            return true;
        }

        /// <summary>
        /// Returns true only when a drop target lies under the mouse. In that case the dragger has
        /// been updated with a track and start time.
        /// </summary>
        public bool HandleDragDelta(MediaViewModelBase mediaBeingMoved, TransitionViewModel transitionDoingMove, Point timelineRelativeMousePosition, double timelineHeight)
        {
            ActiveDrag dragInfo = _activeDragProvider.ActiveDrag;
            if (mediaBeingMoved == null || dragInfo == null || _doubleClickOccurred)
            {
                return false;
            }

            // This is where a deferred transition drag actually starts. It only runs once, because
            // DragStarted then stays true.
            if (!dragInfo.DragStarted && transitionDoingMove != null)
            {
                dragInfo.DragStarted = _mediaDragger.StartDrag(mediaBeingMoved);
            }
            _movedDuringDrag = true;

            // You'd expect vertical drag offset to be non-zero if media is being moved, which is when the media is covered by a keyframe panel.
            timelineRelativeMousePosition.Y += dragInfo.VerticalDragOffset;

            // Mouse X in timeline pixels becomes a global time through the media's
            // pixels-per-frame provider.
            long globalTimeAtMouse = mediaBeingMoved.PixelsPerFrameProvider.PixelsToTimeUnits(timelineRelativeMousePosition.X);

            var mediaHost = _mediaProvider.MediaHostWithMixerId(mediaBeingMoved.ParentMixerId);
            // The last argument is the distance from the timeline's bottom. For example, with a
            // height of 400 and an adjusted Y of 150, it passes 250.
            var underMouseInfoCache = _mediaMoverTargetCalculator.GetTargetInfo(UnderMouseTargetInfoRetrievalDetails.All, mediaHost, globalTimeAtMouse, timelineHeight - timelineRelativeMousePosition.Y);
            if (underMouseInfoCache != null)
            {
                HandleDragOverTrimEdges(underMouseInfoCache, _mediaProvider);
                
                // Replace drop zones are not updated for dynamic caption visualizer callouts.
                // Completion likewise skips finishing replace for them.
                if (!_mediaManager.IsDynamicCaptionVisualizerCallout(mediaBeingMoved))
                {
                    _replaceMediaResolver.UpdateReplaceMediaDropZones(underMouseInfoCache);
                }

                long dragToTimeFromMixerStart = _mediaTimeCalculationService.GlobalTimeToMixerTime(globalTimeAtMouse, underMouseInfoCache.MediaHostUnderTarget.MixerId);

                long dragFromOffset = mediaBeingMoved.PixelsPerFrameProvider.PixelsToTimeUnits(dragInfo.InitialDragPoint.X);

                // The new start keeps the grab point under the mouse. For example, a mixer time of
                // 1000 with a grab offset converting to 200 gives a start of 800.
                long dragToTime = dragToTimeFromMixerStart - dragFromOffset;

                // The following operation will override the times computed for the snapped media. 
                var snapContext = _snaplineManager.GetDragSnapPointsOnSelectedMedia(timelineRelativeMousePosition);
                if (snapContext != null)
                {
                    // A snap replaces the computed time with the current start plus the snap
                    // offset.
                    dragToTime = mediaBeingMoved.MediaTimeDetails.StartTimeOnTrack + snapContext.Value.Offset;
                }

                if (underMouseInfoCache.IsAboveTracks)
                {
                    // Dragging above the existing tracks asks the dragger for temporary tracks
                    // before it is updated.
                    _mediaDragger.AddTemporaryTracksForDrag();
                }
                _mediaDragger.UpdateDrag(underMouseInfoCache.TrackIdUnderTarget, dragToTime);
                return true;
            }
            return false;
        }

        public bool HandleDragCompleted(MediaViewModelBase mediaBeingMoved, TransitionViewModel transitionDoingMove)
        {
            ActiveDrag dragInfo = _activeDragProvider.ActiveDrag;
            // The dragger is kept running when a reattached thumb is about to restart the drag. It
            // is also kept while a double-click is pending. Otherwise the drag is ended and the
            // shared record is cleared.
            if (dragInfo?.KeepDraggerRunning != true && !_doubleClickOccurred)
            {
                if (mediaBeingMoved != null)
                {
                    _mediaDragger.EndDrag(mediaBeingMoved);
                }
                else if (dragInfo?.MediaBeingMoved != null)
                {
                    _mediaDragger.EndDrag(dragInfo.MediaBeingMoved);
                }
                _activeDragProvider.ActiveDrag = null;
            }

            // Selection changes only when no callout, media, asset or asset service drag is
            // active.
            if (_dragState != null &&
                !_dragState.IsCalloutDragging &&
                !_dragState.IsMediaDragging &&
                !_dragState.IsAssetDragging &&
                !_dragState.IsAssetServiceDragging)
            {
                bool isMultiSelectionKeyDown = WPFCommonFiles.Input.KeyboardUtil.IsMultipleSelectionKeyDown();

                bool userClickingOnMedia = !(_movedDuringDrag || _doubleClickOccurred);
                if (userClickingOnMedia)
                {
                    if (transitionDoingMove != null)
                    {
                        // Holding the multi-selection key toggles the pre-drag state. Without it,
                        // the item is always selected.
                        bool select = isMultiSelectionKeyDown ? !_transitionWasSelected : true;
                        _mediaManager.SetIsTransitionSelected(transitionDoingMove.TransitionId, select, isMultiSelectionKeyDown);
                    }
                    else if (mediaBeingMoved != null)
                    {
                        bool select = isMultiSelectionKeyDown ? !_mediaWasSelected : true;
                        _mediaManager.SetIsMediaSelected(mediaBeingMoved.MediaId, select, isMultiSelectionKeyDown);
                    }
                }
            }

            // This cleanup runs on every completion, including ignored drags and double-clicks,
            // and it re-arms dragging for the next gesture.
            _snaplineManager.FinishSnappedDragging();
            _doubleClickOccurred = false;

            if (!_mediaManager.IsDynamicCaptionVisualizerCallout(mediaBeingMoved))
            {
                _replaceMediaResolver.FinishReplaceMedia();
            }
            ResetDragOverTrimEdges();

            return true;
        }

        public void HandleDoubleClick()
        {
            _doubleClickOccurred = true;
        }

        /// <summary>
        /// Transitions never take over an active drag. Only a media thumb whose media owns the
        /// active drag resumes it.
        /// </summary>
        public void HandleLoaded(MediaViewModelBase mediaBeingMoved, TransitionViewModel transitionDoingMove)
        {
            if (mediaBeingMoved == null || transitionDoingMove != null)
            {
                return;
            }

            ActiveDrag dragInfo = _activeDragProvider.ActiveDrag;
            if (dragInfo != null && dragInfo.MediaBeingMoved == mediaBeingMoved)
            {
                dragInfo.KeepDraggerRunning = true;
                RestartDrag?.Invoke(this, EventArgs.Empty);
            }
        }

        public void HandleRightButtonDown(MediaViewModelBase mediaBeingMoved, TransitionViewModel transitionDoingMove)
        {
            if (mediaBeingMoved == null || transitionDoingMove != null)
            {
                return;
            }

            // Marks the media selected, passing its current selection state as the second
            // argument.
            mediaBeingMoved.SetIsSelected(true, mediaBeingMoved.IsSelected);
        }

        private void HandleDragOverTrimEdges(UnderMouseTargetInfo underMouseInfoCache, IMediaProvider mediaProvider)
        {
            // Ripple insert drop zones follow the media and drag position under the mouse. Reset
            // clears them at completion.
            _rippleInsertResolver.UpdateTrimEdgeDropZones(underMouseInfoCache.MediaUnderTarget, underMouseInfoCache.DragPositionUnderTarget, mediaProvider);
        }

        private void ResetDragOverTrimEdges()
        {
            _rippleInsertResolver.Reset();
        }
    }
}
