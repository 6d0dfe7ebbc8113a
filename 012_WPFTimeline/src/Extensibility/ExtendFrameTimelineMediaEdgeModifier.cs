using System;
using WPFCommonFiles.Extensibility.Contexts;
using WPFTimeline.Extensibility.Contexts;
using WPFTimeline.ViewModel.ViewModelBase;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility
{
    /// <summary>
    /// Modifies the edge of the media when the holding a hardcoded key (alt).  This modifier is designed to wrap
    /// our other modifiers when it actually extends the frame, but execute normally when no frame extension should
    /// happen.
    /// </summary>
    public class ExtendFrameTimelineMediaEdgeModifier : ITimelineMediaBoundaryModifier
    {
        private readonly ITimelineMediaBoundaryModifier _boundaryModifier;

        private readonly IFrameExtenderAppContext _frameExtenderAppContext;

        private readonly IExtendFrameRule _shouldExtendMedia;

        private readonly DragPosition _dragPosition;

        private readonly ITimelineMediaBoundaryModificationInProgressContext _timelineMediaBoundaryModificationInProgressContext;

        private readonly IMediaMetadata _mediaMetadata;

        private bool _shouldExtendForCurrentModification;

        private bool _extended;

        private bool _isRippleMode;

        private bool _boundaryModifierBegun;

        private readonly ICommandHistoryAppContext _commandHistoryAppContext;

        public ExtendFrameTimelineMediaEdgeModifier(
            ITimelineMediaBoundaryModifier boundaryModifier,
            IFrameExtenderAppContext frameExtenderAppContext,
            IExtendFrameRule shouldExtendMedia,
            DragPosition dragPosition,
            ITimelineMediaBoundaryModificationInProgressContext timelineMediaBoundaryModificationInProgressContext,
        IMediaMetadata mediaMetadata,
        ICommandHistoryAppContext commandHistoryAppContext)
        {
            switch (dragPosition)
            {
                case DragPosition.Beginning:
                case DragPosition.End:
                    {
                        _dragPosition = dragPosition;
                        _shouldExtendMedia = shouldExtendMedia ?? throw new ArgumentNullException("shouldExtendMedia");
                        _boundaryModifier = boundaryModifier ?? throw new ArgumentNullException("boundaryModifier");
                        _frameExtenderAppContext = frameExtenderAppContext ?? throw new ArgumentNullException("frameExtenderAppContext");
                        _timelineMediaBoundaryModificationInProgressContext = timelineMediaBoundaryModificationInProgressContext ?? throw new ArgumentNullException("timelineMediaBoundaryModificationInProgressContext");
                        _mediaMetadata = mediaMetadata ?? throw new ArgumentNullException("mediaMetadata");
                        _commandHistoryAppContext = commandHistoryAppContext ?? throw new ArgumentNullException("commandHistoryAppContext");
                    }
                    break;
                default:
                    {
                        // Only the beginning and end edges can be extended; any other drag
                        // position is rejected when the modifier is built.
                        throw new ArgumentNullException("dragPosition");
                    }
            }
        }

        /// <summary>
        /// Determines if we should extend or not, and replaces drag behavior for this current modification
        /// if the user is extending frames.
        /// </summary>
        public void ModifyBegin(bool isShiftDown)
        {
            _isRippleMode = isShiftDown;
            bool shouldExtend = _shouldExtendMedia.ShouldExtend(_mediaMetadata.MediaId, _dragPosition, _isRippleMode);
            if (shouldExtend)
            {
                // Selection comes first because the extender decides whether it can act on the
                // selected media in the next check.
                _mediaMetadata.SetIsSelected(true, false);
            }
            _shouldExtendForCurrentModification = shouldExtend && _frameExtenderAppContext.CanEdgeExtendFrame(_dragPosition, _isRippleMode);
            _boundaryModifierBegun = !_shouldExtendForCurrentModification;
            if (!_shouldExtendForCurrentModification)
            {
                // The wrapped trimmer is started here only when not extending; otherwise it is started
                // later, before it first receives a call.
                _boundaryModifier.ModifyBegin(isShiftDown);    
            }
        }

        /// <summary>
        /// If we are not trying to extend frames, we don't adjust anything diverted from our nornal responsibility.
        /// 
        /// If we are attempting to extend the frames On both the start and end drag, use a Drag half value because it is a more
        /// accurate value of center of the timeline based on how the method calls are implemented.
        /// </summary>
        public void ModifyCumulativeDelta(long totalFramesChangedDuringCurrentModification)
        {
            // Extending starts only when the drag moves outward past the edge: right for the end
            // edge, left for the beginning.
            if (_shouldExtendForCurrentModification && ModifyDeltasAreBeyondEdge(totalFramesChangedDuringCurrentModification))
            {
                // A trimmer started by an earlier inward delta is canceled, so the extension starts
                // from the original edge.
                if (_boundaryModifierBegun)
                {
                    _boundaryModifier.ModifyCanceled();
                }
                // Command history is frozen before the extension so the extension and the rest of
                // the drag can later be committed or restored as one step.
                _commandHistoryAppContext.FreezeAndSaveGlobalCommandHistory();
                _frameExtenderAppContext.EdgeExtendFrame(_dragPosition, _isRippleMode);
                _extended=true;
                // Cleared so a later outward delta in the same drag does not extend a second time.
                _shouldExtendForCurrentModification = false;
                // Marks this edge as in progress so the completion or cancel of the drag that
                // follows unfreezes or restores the frozen history.
                _timelineMediaBoundaryModificationInProgressContext.SetModificationInProgress(_dragPosition, true);
            }

            if (!_extended)
            {
                // After an extension, deltas are no longer sent to the trimmer in this modifier.
                EnsureBoundaryModifierBegun();
                _boundaryModifier.ModifyCumulativeDelta(totalFramesChangedDuringCurrentModification);

            }
        }

        /// <summary>
        /// If we aren't trying to extend the frames, the default behavior occurs.
        /// </summary>
        public void ModifyCompleted()
        {
            if (!_extended)
            {
                EnsureBoundaryModifierBegun();
                _boundaryModifier.ModifyCompleted();
                // When an earlier extension left this edge in progress, completing now unfreezes
                // the history saved at that point.
                if (_timelineMediaBoundaryModificationInProgressContext.IsModificationInProgress(_dragPosition))
                {
                    _commandHistoryAppContext.UnFreezeGlobalCommandHistory();
                }
                _timelineMediaBoundaryModificationInProgressContext.SetModificationInProgress(_dragPosition, false);
            }
            // Reset so the same modifier instance starts the next drag clean.
            _extended = false;
            _isRippleMode = false;
        }

        /// <summary>
        /// If we aren't trying to extend the frame, the default behavior occurs.
        /// </summary>
        public void ModifyCanceled()
        {
            if (!_extended)
            {
                EnsureBoundaryModifierBegun();
                // After an extension, canceling completes the trimmer and then restores the
                // history saved before extending, which undoes the extension as well.
                if (_timelineMediaBoundaryModificationInProgressContext.IsModificationInProgress(_dragPosition))
                {
                    _boundaryModifier.ModifyCompleted();
                    _commandHistoryAppContext.RestoreGlobalCommandHistory();
                }
                else
                {
                    _boundaryModifier.ModifyCanceled();
                }
                _timelineMediaBoundaryModificationInProgressContext.SetModificationInProgress(_dragPosition, false);
            }
            _extended = false;
            _isRippleMode = false;
        }

        /// <summary>
        /// This indicates if the modify deltas are beyond the edge and causes the extend frame behavior to be used
        /// during this modification.
        /// </summary>
        /// <param name="cumulativeDelta">The total change accumulated in this action.</param>
        /// <returns>True if the drag deltas are in the Beyond the edge of the timeline media</returns>
        private bool ModifyDeltasAreBeyondEdge(long cumulativeDelta)
        {
            if (_dragPosition == DragPosition.End)
            {
                return cumulativeDelta > 0;
            }
            // Any other position means the beginning edge, for which outward is a negative delta.
            return cumulativeDelta < 0;
        }

        private void EnsureBoundaryModifierBegun()
        {
            if (!_boundaryModifierBegun)
            {
                _boundaryModifierBegun = true;
                _boundaryModifier.ModifyBegin(_isRippleMode);
            }
        }
    }
}
