/*
 * Keeps the per-drag state for dropping an effect onto one media item and turns drag events into
 * calls on the effect manager. DragEnter asks the target whether it accepts the effect drag and
 * caches the answer; DragOver and DragLeave do nothing unless that cached flag is true. Enter and
 * over convert the mouse X position into a frame position. Leave and drop clear the flag, and drop
 * also finishes the effect on the target and records an analytics event.
 */
using System;
using System.Windows;
using InteropDependencies.Media;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Logging;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.EffectViewModel;

namespace WPFTimeline.Media
{
    public class EffectDropBehaviorLogic
    {
        private readonly IEffectDropTarget _effectDropTarget;
        private readonly IEffectManager _effectManager;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        /// <summary>
        /// Set only from the target in DragEnter and cleared by DragLeave and Drop; it starts
        /// false, so without a DragEnter the over and leave handlers do nothing.
        /// </summary>
        private bool _isValidEffectDrag;

        public EffectDropBehaviorLogic(IEffectDropTarget effectDropTarget, IEffectManager effectManager, IPixelsPerFrameProvider pixelsPerFrameProvider, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
        {
            _effectDropTarget = effectDropTarget ?? throw new ArgumentNullException(nameof(effectDropTarget));
            _effectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
        }
        
        /// <summary>
        /// Only the Effects drag source qualifies; any other source is rejected before this class's
        /// drag handlers run.
        /// </summary>
        public bool IsValidDragSource(DragSource dragSource)
            => dragSource == DragSource.Effects;

        public bool CanHandleEvents()
        {
            return _isValidEffectDrag; 
        }

        public void DragEnter(DragEventData dragEventData)
        {
            _isValidEffectDrag = _effectDropTarget.IsValidEffectDrag;
            if (!CanHandleEvents())
            {
                // On rejection the effect is None, giving a no-drop cursor, the data is marked
                // handled, and the effect manager is never notified.
                dragEventData.DragDropAction = DragDropEffects.None;
                dragEventData.Handled = true;
                return;
            }

            // The frame position is computed from mouse X, the provider's current pixels per frame
            // and the media's global start time, all read fresh on each call.
            long currentFramePosition = dragEventData.RelativeMousePosition.X.PixelsToFramesWithOffset(_pixelsPerFrameProvider.PixelsPerFrame, _effectDropTarget.MediaTimeDetails.GlobalStartTime);
            _effectManager.DragDropEnterMedia(_effectDropTarget.MediaId, dragEventData.DraggingDataInfo.EffectModelName, dragEventData.DraggingDataInfo.FilePath, currentFramePosition);
        }

        public void DragOver(DragEventData dragEventData)
        {
            if (!CanHandleEvents())
            {
                return;
            }

            long currentFramePosition = dragEventData.RelativeMousePosition.X.PixelsToFramesWithOffset(_pixelsPerFrameProvider.PixelsPerFrame, _effectDropTarget.MediaTimeDetails.GlobalStartTime);
            _effectManager.DragDropOverMedia(dragEventData.DraggingDataInfo.EffectModelName, currentFramePosition);
            // Set only after a valid move; the behavior copies it onto the WPF event.
            dragEventData.Handled = true;
        }

        public void DragLeave(DragEventData dragEventData)
        {
            if (!CanHandleEvents())
            {
                return;
            }

            // Cleared before notifying the manager, so any further over or leave calls on this
            // instance are ignored.
            _isValidEffectDrag = false;
            _effectManager.DragDropLeaveMedia(dragEventData.DraggingDataInfo.EffectModelName);
        }

        public void Drop(DragEventData dragEventData)
        {
            // The manager is told of the drop before the target finishes it, and the analytics
            // event is recorded last, using the same effect model name.
            _isValidEffectDrag = false;
            dragEventData.Handled = true;
            _effectManager.DragDropDropMedia(dragEventData.DraggingDataInfo.EffectModelName);
            _effectDropTarget.FinishEffectDrop(dragEventData.DraggingDataInfo.EffectModelName);
            var effectName = dragEventData.DraggingDataInfo.EffectModelName;
            _editingAnalyticsEventTrackerTracker.AddedEffect(effectName);
        }
    }
}
