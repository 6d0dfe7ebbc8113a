/*
 * Performs the timeline-side steps of dropping a canned animation onto a media item. On enter it
 * inserts a preview animation at the mouse's global time and prepares animation snapping. On each
 * move it converts the mouse X to time, may replace that with a snapped time taken from the
 * primary animation's zoom keyframe, and moves the preview there. On leave it removes previews and
 * ends snapping; on drop it commits the animation and reports it to analytics. Custom animations
 * skip the preview path and are applied through the media dragger at drop time.
 */
using System;
using System.Windows;
using InteropDependencies.Animations;
using InteropDependencies.Media;
using SnapDragContext = WPFCommonFiles.DataTypes.SnapDragContext;
using InteropDependencies.Timeline;
using SharedManagedTypes;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;

namespace WPFTimeline.Media
{
    /// <summary>
    /// Holds only its six injected collaborators; the calling behavior creates one instance per
    /// drag enter.
    /// </summary>
    public class AnimationDropBehaviorLogic
    {
        private readonly IAnimationDropTarget _animationDropTarget;
        private readonly ISnaplineManager _snaplineManager;
        private readonly IKeyframeModifier _keyframeModifier;
        private readonly IMediaDragger _mediaDragger;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;

        public AnimationDropBehaviorLogic
        (
            IAnimationDropTarget animationDropTarget,
            ISnaplineManager snaplineManager,
            IKeyframeModifier keyframeModifier,
            IMediaDragger mediaDragger,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker
        )
        {
            // Every collaborator is required: a null argument throws ArgumentNullException at
            // construction, before any drag step can run.
            _animationDropTarget = animationDropTarget ?? throw new ArgumentNullException("animationDropTarget");
            _snaplineManager = snaplineManager ?? throw new ArgumentNullException("snaplineManager");
            _keyframeModifier = keyframeModifier ?? throw new ArgumentNullException("keyframeModifier");
            _mediaDragger = mediaDragger ?? throw new ArgumentNullException("mediaDragger");
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException("pixelsPerFrameProvider");
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException("editingAnalyticsEventTrackerTracker");
        }

        public bool IsValidDragSource(DragSource dragSource)
        {
            // Only drags from the canned-animation source are handled; the behavior rejects the
            // others before calling these methods.
            return dragSource == DragSource.Canned;
        }

        public bool CanHandleEvents()
        {
            return _animationDropTarget.CanAcceptAnimationDrop();
        }

        public void DragEnter(DragEventData dragEventData)
        {
            CannedAnimationType cannedAnimationType = dragEventData.DraggingDataInfo.CannedAnimationType;

            // Custom animations get no preview or snap context here; they are handled only in
            // Drop.
            if (cannedAnimationType == CannedAnimationType.Custom)
            {
                return;
            }

            // Pixels relative to the media element become media-local time, then the media's
            // global start is added. For example, 120 px converting to 4000 units on media
            // starting at 10000 gives 14000.
            long mouseOverFrame =
                _pixelsPerFrameProvider.PixelsToTimeUnits(dragEventData.RelativeMousePosition.X) +
                _animationDropTarget.MediaTimeDetails.GlobalStartTime;

            _keyframeModifier.AddAnimationDragDropToMedia(_animationDropTarget.MediaId, cannedAnimationType, mouseOverFrame);

            // Switches the snapline manager to animation snapping so that DragOver can query snap
            // points on the dragged animation.
            _snaplineManager.PrepareDragContext(new SnapDragContext
            {
                DragContextType = SnapDragContextType.Animation
            });
        }

        public void DragOver(DragEventData dragEventData)
        {
            CannedAnimationType cannedAnimationType = dragEventData.DraggingDataInfo.CannedAnimationType;
            // Set before the Custom check, so Custom drags are reported as handled too.
            dragEventData.Handled = true;

            if (cannedAnimationType == CannedAnimationType.Custom)
            {
                return;
            }

            long localMouseTime = _pixelsPerFrameProvider.PixelsToTimeUnits(dragEventData.RelativeMousePosition.X);
            bool clearSnapContext = false;

            // The zoom keyframe of the primary animation being dragged; snap offsets are measured
            // from its frame.
            IKeyFrameViewModel zoomKeyframeViewModel = 
                _animationDropTarget.ZoomWithId(_keyframeModifier.GetPrimaryAnimationId());

            //Zoom may be null if your drag ended before the drag leave event
            if (zoomKeyframeViewModel != null && zoomKeyframeViewModel.IsInVisibleRange)
            {
                // Snapping is attempted only while that keyframe exists and is visible. The
                // snapped time is the keyframe's frame in time units plus the offset: frame 30 at
                // 100 units per frame with offset 50 gives 3050, replacing the raw mouse time.
                var snapContext = _snaplineManager.GetDragSnapPointsOnDraggingAnimations(dragEventData.RelativeMousePosition);

                if (snapContext.HasValue)
                {
                    // An offset of zero returns before AnimationDrag, so the preview keeps its
                    // previous position for this event.
                    if (snapContext.Value.Offset == 0)
                    {
                        return; //avoid excessive redraws because the drag movement in the timeline was too small to actually snap
                    }

                    //in case this animation drag was 'snapped', get the updated local mouse time
                    localMouseTime = TimeHelper.FrameToTimeUnits(zoomKeyframeViewModel.KeyframeFrameNoAdjust, zoomKeyframeViewModel.ProjectRatesProvider.DurationPerFrame)
                        + snapContext.Value.Offset;
                }
            }
            else
            {
                // Without a visible keyframe there is nothing to snap to, so any drawn snaplines
                // are removed.
                _snaplineManager.ClearSnaplines();         
                
                if(zoomKeyframeViewModel == null)
                {
                    // When the keyframe is missing entirely, snapped dragging ends now and the
                    // snap context is rebuilt after AnimationDrag below.
                    _snaplineManager.FinishSnappedDragging();
                    clearSnapContext = true;
                }

            }

            // Converts back to global time the same way DragEnter does.
            long globalMouseTime = _animationDropTarget.MediaTimeDetails.GlobalStartTime + localMouseTime;
            _keyframeModifier.AnimationDrag(_animationDropTarget.MediaId, globalMouseTime);

            if(clearSnapContext)
            {
                // Runs after AnimationDrag so that the check sees any keyframe that call produced.
                ResetSnaplineManager();
            }
        }

        public void DragLeave(DragEventData dragEventData)
        {
            // Custom drags never created a preview, so there is nothing to remove for them.
            if (dragEventData.DraggingDataInfo.CannedAnimationType != CannedAnimationType.Custom)
            {
                _keyframeModifier.RemoveAllAnimationDragDrops();
                _snaplineManager.FinishSnappedDragging();
            }
        }

        public void Drop(DragEventData dragEventData)
        {
            CannedAnimationType cannedAnimationType = dragEventData.DraggingDataInfo.CannedAnimationType;

            if (cannedAnimationType == CannedAnimationType.Custom)
            {
                // Custom animations bypass the keyframe modifier and are applied to the target
                // media by the media dragger.
                _mediaDragger.ApplySmartFocusDragDrop(_animationDropTarget.MediaId);
            }
            else
            {
                // Commits the preview animation added in DragEnter and moved by DragOver.
                _keyframeModifier.AnimationDrop();
                _snaplineManager?.FinishSnappedDragging();
            }

            // Runs for both branches, after the type-specific commit.
            _animationDropTarget.FinishAnimationDrop();

            // Recorded for every drop, Custom included, with the dropped type.
            _editingAnalyticsEventTrackerTracker.AddedAnimation(cannedAnimationType);

            dragEventData.Handled = true;
        }

        private void ResetSnaplineManager()
        {
            // Same preparation as in DragEnter, but only when the primary animation's keyframe is
            // found, so snapping is set up only when there is something to snap to.
            if (_animationDropTarget.ZoomWithId(_keyframeModifier.GetPrimaryAnimationId()) != null)
            {
                _snaplineManager.PrepareDragContext(new SnapDragContext
                {
                    DragContextType = SnapDragContextType.Animation
                });
            }
        }
    }
}
