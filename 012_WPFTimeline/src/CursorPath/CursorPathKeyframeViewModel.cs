/*
 * View model for one cursor-path keyframe. Its frame is local to the parent media, and
 * GlobalKeyframeFrame and the time properties are derived from it and the project frame duration.
 * Selection and dragging are not applied here but forwarded to ICursorPathGate, which acts on all
 * selected keyframes at once; only the property setters change IsSelected, KeyframeFrame or
 * Segment. The flags set in StartDrag let EndDrag tell a click from a drag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using InteropDependencies;
using InteropDependencies.CursorPath;
using Prism.Mvvm;
using SharedManagedTypes;
using WPFCommonFiles.Input;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.Media;
using WPFCommonFiles.Interfaces;


namespace WPFTimeline.CursorPath
{
    /// <summary>
    /// Contract driven by CursorPathKeyframeMover: StartDrag, then Drag with a delta measured from
    /// the frame GetReferenceFrameForMove reports, then EndDrag.
    /// </summary>
    public interface ICursorPathMovableObject
    {
        void StartDrag();
        void Drag(long frameDelta);
        void EndDrag();
        long GetReferenceFrameForMove();
    }

    public interface ICursorPathClickableObject
    {
        bool IsSelected { get; }
        long GlobalKeyframeFrame { get; }
        void SetIsSelected(bool selected, bool multiple);
    }

    public interface ICursorPathKeyframeViewModel
    {
        ICursorPathSegmentViewModel Segment { get; set; }
        long KeyframeFrame { get; set; }
        double PointX { get; set; }
        double PointY { get; set; }
        bool IsSelected { get; set; }
        ObjectId ParentMediaId { get; }
        ObjectId Id { get; }

        void StartDrag();

        void Drag(long frameDelta);
        void EndDrag();

        void KeyFrameWithinSegmentChangedSelection();
    }

    public class CursorPathKeyframeViewModel : BindableBase, ICursorPathKeyframeViewModel, ICursorPathMovableObject,
        ICursorPathClickableObject, WPFCommonFiles.Interfaces.IVirtualizingKeyframe
    {
        private readonly ICursorPathGate _cursorPathGate;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IMediaTimeDetails _mediaTimeDetails;
        private bool _movedDuringDrag = false;
        private bool _keyframeWasSelected = false;

        private long _keyframeFrame;
        private ObjectId _parentMediaId;
        private ICursorPathSegmentViewModel _segment;
        private ObjectId _id;
        private bool _isSelected;

        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        public ITimelineCommandProvider TimelineCommandProvider { get; }

        public CursorPathKeyframeViewModel(ICursorPathGate cursorPathGate,
            IPixelsPerFrameProvider pixelsPerFramePovider,
            IProjectRatesProvider projectRatesProvider,
            ITimelineCommandProvider timelineCommandProvider,
            IMediaTimeDetails mediaTimeDetails)
        {
            _cursorPathGate = cursorPathGate ?? throw new ArgumentNullException(nameof(cursorPathGate));
            PixelsPerFrameProvider = pixelsPerFramePovider ??
                                     throw new ArgumentNullException(nameof(pixelsPerFramePovider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            TimelineCommandProvider = timelineCommandProvider ??
                                      throw new ArgumentNullException(nameof(timelineCommandProvider));
            _mediaTimeDetails = mediaTimeDetails ?? throw new ArgumentNullException(nameof(mediaTimeDetails));
        }

        public long KeyframeFrame
        {
            get => _keyframeFrame;
            set => SetProperty(ref _keyframeFrame, value);
        }

        /// <summary>
        /// Converts the media-local frame to the timeline-wide one: frame 12 in media starting at
        /// global frame 300 gives 312.
        /// </summary>
        public long GlobalKeyframeFrame => KeyframeFrame + _mediaTimeDetails.GlobalStartFrame;

        public double KeyframeTime => TimeHelper.FrameToTimeUnits(KeyframeFrame, _projectRatesProvider.DurationPerFrame);

        public long KeyframeParametricFrame => KeyframeFrame;

        public long KeyframeParametricTime => TimeHelper.FrameToTimeUnits(KeyframeFrame, _projectRatesProvider.DurationPerFrame);

        public ObjectId ParentMediaId
        {
            get => _parentMediaId;
            set => SetProperty(ref _parentMediaId, value);
        }

        public ICursorPathSegmentViewModel Segment
        {
            get => _segment;
            set
            {
                // The dependent flags are re-raised only when the segment reference actually
                // changes, since both read from Segment.
                if (!SetProperty(ref _segment, value)) return;
                RaisePropertyChanged(nameof(IsSegmentSelected));
                RaisePropertyChanged(nameof(IsStartEndKeyframe));
            }
        }

        public ObjectId Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Both read through Segment, so a segment must be assigned first;
        /// KeyFrameWithinSegmentChangedSelection re-raises them when selection inside the segment
        /// changes.
        /// </summary>
        public bool IsSegmentSelected => Segment.IsSelected;

        public bool IsStartEndKeyframe => Segment.FirstKeyframe == this || Segment.LastKeyframe == this;

        public double PointX { get; set; }
        public double PointY { get; set; }

        #region IMovableObject Members

        /// <summary>
        /// Records whether the keyframe was already selected before this press, because
        /// SetIsSelected below always selects it and EndDrag needs the earlier state.
        /// </summary>
        public void StartDrag()
        {
            _movedDuringDrag = false;
            _keyframeWasSelected = false;

            var multiple = KeyboardUtil.IsMultipleSelectionKeyDown();

            if (IsSelected)
            {
                _keyframeWasSelected = true;
            }

            SetIsSelected(true, multiple);
            _cursorPathGate.StartSelectedKeyframesDrag();
        }

        /// <summary>
        /// Converts the frame delta to time units with the project's frame duration and lets the
        /// gate move every selected keyframe, not just this one.
        /// </summary>
        public void Drag(long frameDelta)
        {
            var movedTimeDelta = TimeHelper.FrameToTimeUnits(frameDelta, _projectRatesProvider.DurationPerFrame);

            _movedDuringDrag = true;
            _cursorPathGate.DragSelectedKeyframes(movedTimeDelta);
        }

        public void EndDrag()
        {
            // A press without movement on a keyframe that was already selected, with the
            // multi-selection key held, toggles it off; a press on an unselected keyframe, or any
            // real drag, leaves it selected.
            if (KeyboardUtil.IsMultipleSelectionKeyDown() && _keyframeWasSelected && !_movedDuringDrag)
            {
                SetIsSelected(false, true);
            }

            _cursorPathGate.EndSelectedKeyframesDrag();
        }
        #endregion

        #region IGroupableObject Members

        public void KeyFrameWithinSegmentChangedSelection()
        {
            RaisePropertyChanged(nameof(IsSegmentSelected));
            RaisePropertyChanged(nameof(IsStartEndKeyframe));
        }

        #endregion

        #region ISelectableObject Members

        /// <summary>
        /// Does not set IsSelected itself; it only makes the request to the gate, keyed by parent
        /// media id and keyframe id.
        /// </summary>
        public void SetIsSelected(bool selected, bool multiple)
        {
            _cursorPathGate.SetKeyframeIsSelected(ParentMediaId, Id, selected, multiple);
        }

        #endregion

        /// <summary>
        /// The mover compares against the keyframe's own local frame, so it sees movement as soon
        /// as KeyframeFrame changes.
        /// </summary>
        public long GetReferenceFrameForMove()
        {
            return KeyframeFrame;
        }
    }
}
