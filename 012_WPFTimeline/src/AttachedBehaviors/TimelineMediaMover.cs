/*
 * Turns Thumb drag gestures on a timeline media or transition view into moves of that media, and
 * turns a plain click, right click or double click into selection changes. Drag start registers
 * this instance's drag state under its Guid in a shared static dictionary, records the grab point
 * and starts the media dragger. Each drag delta freezes the mouse position, asks
 * MediaMoverTargetCalculator for the track and time under the mouse, applies snapping and updates
 * the dragger. Drag completion ends the drag, applies click selection and removes the entry. When
 * a view is re-created mid-drag, Loaded finds the entry for its media and re-raises a left-button
 * press with mouse capture so the drag carries on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFTimeline.CustomControls;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TransitionViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Expects to sit on a Thumb inside a TimelineMediaViewBase; the nearest ancestor with
    /// IsTimelineHost set to true is the coordinate space for all mouse positions.
    /// </summary>
    public class TimelineMediaMover : System.Windows.Interactivity.Behavior<Thumb>
    {
        /// <summary>
        /// Drag start searches visual ancestors for the first element where this is true; its
        /// height and mouse-relative coordinates feed the target calculation.
        /// </summary>
        public static readonly DependencyProperty IsTimelineHostProperty =
            DependencyProperty.RegisterAttached(
                NeverTranslateNS.NeverTranslateClass.NeverTranslate("IsTimelineHost"),
                typeof(bool),
                typeof(TimelineMediaMover),
                new FrameworkPropertyMetadata(false)
            );

        public static bool GetIsTimelineHost(DependencyObject d)
        {
            return (bool)d.GetValue(IsTimelineHostProperty);
        }

        public static void SetIsTimelineHost(DependencyObject d, bool value)
        {
            d.SetValue(IsTimelineHostProperty, value);
        }

        /// <summary>
        /// When true, drag completion skips the click-to-select handling.
        /// </summary>
        public static readonly DependencyProperty IsMediaDragDropProperty =
            DependencyProperty.RegisterAttached(
                NeverTranslateNS.NeverTranslateClass.NeverTranslate("IsMediaDragDrop"),
                typeof(bool),
                typeof(TimelineMediaMover),
                new PropertyMetadata(false)
            );

        public bool IsMediaDragDrop
        {
            get => (bool)GetValue(IsMediaDragDropProperty);
            set => SetValue(IsMediaDragDropProperty, value);
        }

        #region fields &  properties

        /// <summary>
        /// Assigned at each drag start; MousePosition and MouseOffsetFromBottom read it, so they
        /// are only usable once a drag has started.
        /// </summary>
        private FrameworkElement _timelineHost;
        Thumb _attachedElement;
        GroupOpenHelper _groupOpenHelper;
        /// <summary>
        /// Key of this instance's entry in the shared drag parameter dictionary, created once per
        /// behavior instance.
        /// </summary>
        readonly Guid _id;
        Visual _mediaVisual;
        /// <summary>
        /// Set by a double click and cleared at drag completion; while set, drag deltas do nothing
        /// and completion does not end the dragger.
        /// </summary>
        bool _doubleClickOccurred;
        MediaManager _mediaManager;
        MediaMoverTargetCalculator _mediaMoverTargetCalculator;
        bool _isMousePositionFrozen = false;
        Point _mousePosition;
        /// <summary>
        /// Non-null only after Loaded adopted an existing drag entry for this media; the next drag
        /// start re-registers that same object under this instance's id.
        /// </summary>
        DragParameter _dragParameter;
        MediaMoverTargetCalculator.TargetInfo _underMouseInfoCache = new MediaMoverTargetCalculator.TargetInfo();
        /// <summary>
        /// Selection states captured at drag start so a multi-select click can toggle relative to
        /// the state before the press.
        /// </summary>
        bool _mediaWasSelected;
        bool _transitionWasSelected;
        bool _movedDuringDrag;

        /// <summary>
        /// Null when the thumb has no TimelineMediaViewBase ancestor or that view's data context is
        /// not a MediaViewModelBase.
        /// </summary>
        private MediaViewModelBase MediaVMBase
        {
            get
            {
                if (MediaVisual is TimelineMediaViewBase) return (MediaVisual as TimelineMediaViewBase).DataContext as MediaViewModelBase;

                return null;
            }
        }
        private Visual MediaVisual
        {
            get
            {
                // The ancestor lookup runs only once per behavior; later reads return the cached
                // visual.
                if (_mediaVisual != null) { return _mediaVisual; }

                _mediaVisual = _attachedElement.FindVisualAncestor<TimelineMediaViewBase>();
                return _mediaVisual;
            }
        }
        private TransitionViewModel TransitionVM
        {
            get
            {
                return AssociatedObject.DataContext as TransitionViewModel;
            }
        }
        /// <summary>
        /// Example: host height 300 and mouse Y 120 (after the group offset) give 180.
        /// </summary>
        private double MouseOffsetFromBottom
        {
            get
            {
                return _timelineHost.ActualHeight - MousePosition.Y;
            }
        }
        private IMediaListHost RootMedialistHost
        {
            get
            {
                return _timelineHost.DataContext as IMediaListHost;
            }
        }

        #region Info cache methods
        private void UpdateUnderMouseInfoCache()
        {
            // The calculator is built on first use and afterwards reset with fresh inputs so one
            // instance is reused across deltas.
            if (_mediaMoverTargetCalculator == null)
                _mediaMoverTargetCalculator = new MediaMoverTargetCalculator(RootMedialistHost, MediaVMBase.MediaProvider, MediaVMBase, GlobalTimeOfMouse, MouseOffsetFromBottom, _timelineHost.ActualHeight);
            else
                _mediaMoverTargetCalculator.Reset(RootMedialistHost, MediaVMBase.MediaProvider, MediaVMBase, GlobalTimeOfMouse, MouseOffsetFromBottom, _timelineHost.ActualHeight);
            _underMouseInfoCache = _mediaMoverTargetCalculator.GetTargetInfo();
        }
        #endregion

        private System.Windows.Point MousePosition
        {
            get
            {
                if (!_isMousePositionFrozen)
                {
                    SaveMousePosition();
                }
                return _mousePosition;
            }
        }

        private void SaveMousePosition()
        {
            Dictionary<Guid, DragParameter> dragParamDict = DragParameterManager.Instance.DragParameterDictionary;
            _mousePosition = _timelineHost.GetRelativeMousePosition();
            // Shifts Y by the group offset computed at drag start, so the target track is found as
            // if the mouse were in the bottom track band of a tall group.
            _mousePosition.Y += dragParamDict[_id].GroupVerticalDragOffset;
        }

        // When moving VideoMedia etc, we ignore the actual mouse position when calculating drop track.
        private void FreezeMousePosition()
        {
            // Snapshots once so every MousePosition read in the same delta, through
            // GlobalTimeOfMouse and MouseOffsetFromBottom, sees one consistent point.
            SaveMousePosition();
            _isMousePositionFrozen = true;
        }

        private void UnFreezeMousePosition()
        {
            _isMousePositionFrozen = false;
        }

        private long GlobalTimeOfMouse
        {
            get
            {
                // Pixels to frames with Convert.ToInt64 rounding to nearest even: X 451 at 2
                // pixels per frame gives 225.5, which becomes 226.
                return Convert.ToInt64(MousePosition.X / MediaVMBase.PixelsPerFrameProvider.PixelsPerFrame);
            }
        }

        #endregion

        public TimelineMediaMover()
        {
            _id = Guid.NewGuid();
        }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.DragStarted += AttachedElementDragStarted;
            _attachedElement.DragDelta += AttachedElementDragDelta;
            _attachedElement.DragCompleted += AttachedElementDragCompleted;
            _attachedElement.Loaded += AttachedElementLoaded;
            _attachedElement.MouseRightButtonDown += AttachedElementRightButtonDown;
            _attachedElement.MouseDoubleClick += AttachedElementDoubleClick;

            _groupOpenHelper = new GroupOpenHelper();
        }

        #region Event handlers for when attached element is clicked and dragged

        private void AttachedElementDragStarted(object sender, DragStartedEventArgs e)
        {
            if (MediaVMBase == null) return;

            _mediaManager = MediaVMBase.MediaManager;

            _mediaWasSelected = MediaVMBase.IsSelected;
            _transitionWasSelected = (TransitionVM != null) ? TransitionVM.IsSelected : false;
            _movedDuringDrag = false;

            // Clears the carry-over flag on an adopted entry so this instance's own completion
            // ends the drag normally.
            if (_dragParameter != null) _dragParameter.KeepDraggerRunning = false;
            // Dictionary.Add throws if this id is still registered, so every drag start must be
            // matched by a completion that removes it.
            DragParameterManager.Instance.AddDragParameter(_id, _dragParameter);
            Dictionary<Guid, DragParameter> dragParamDict = DragParameterManager.Instance.DragParameterDictionary;

            // Returns after registering so the completion that follows still removes the entry.
            if (_doubleClickOccurred) return;
            // Only a fresh entry is filled; an adopted entry keeps the grab point, media and
            // DragStarted from the earlier element.
            if (dragParamDict[_id].MediaBeingDragged == null)
            {
                // For media the grab point is the Thumb's start offset; for a transition it is the
                // mouse relative to the media view, and its dragger starts on the first delta
                // instead.
                dragParamDict[_id].InitialDragPoint = TransitionVM == null ? new Point(e.HorizontalOffset, e.VerticalOffset) : MediaVisual.GetRelativeMousePosition();
                dragParamDict[_id].MediaBeingDragged = MediaVMBase;
                if (TransitionVM == null) dragParamDict[_id].DragStarted = MediaVMBase.MediaDragger.StartDrag(MediaVMBase);
            }

            MediaVMBase.SnaplineManager.PrepareDragContext(
                new SnapDragContext()
                {
                    DragContextType = SnapDragContextType.Timeline_Drag,
                    ObjectId = MediaVMBase.MediaId,
                    TrackId = MediaVMBase.TrackId,
                    InitialTime = MediaVMBase.StartTimeNoAdjust,
                }
            );

            if (_attachedElement.DataContext is GroupViewModel || _attachedElement.DataContext is MediaViewModel)
            {
                double groupHeight = MediaVMBase.TotalHeight;  //using total height since we don't know yet if the new track fits or not
                double targetTrackHeight = MediaVMBase.ParentTrack.Height;
                // Distance from the grab point to the middle of the bottom track band: group 200
                // high, track 60, grab at Y 40 gives 200 - 40 - 30 = 130.
                double columnDeltaFromCenter = groupHeight - dragParamDict[_id].InitialDragPoint.Y - (targetTrackHeight / 2);

                // Applied only when the grab lies outside the bottom band; a grab at Y 170 gives 0
                // and leaves no offset.
                if (Math.Abs(columnDeltaFromCenter) > targetTrackHeight / 2)
                {
                    dragParamDict[_id].GroupVerticalDragOffset = columnDeltaFromCenter;
                }
            }

            // Looked up on every drag start, after the view model work above.
            _timelineHost = _attachedElement.FindVisualAncestor<FrameworkElement>(x => (bool)x.GetValue(IsTimelineHostProperty));

            e.Handled = true;
        }

        private void AttachedElementDragDelta(object sender, DragDeltaEventArgs e)
        {
            Dictionary<Guid, DragParameter> dragParamDict = DragParameterManager.Instance.DragParameterDictionary;

            if (MediaVMBase == null || _doubleClickOccurred) return;

            if (!dragParamDict[_id].DragStarted && TransitionVM != null)  // Transition drag does not currently use the MouseMoverDragger
            {
                dragParamDict[_id].DragStarted = MediaVMBase.MediaDragger.StartDrag(MediaVMBase);
            }

            // Stops here if the dragger did not start, so nothing below runs.
            if (!dragParamDict[_id].DragStarted) return;

            _movedDuringDrag = true;

            FreezeMousePosition();

            UpdateUnderMouseInfoCache();
            // The group drop zones and timers are refreshed from the new target before time is
            // computed.
            if (_underMouseInfoCache != null)
            {
                _groupOpenHelper.UpdateCollapsedGroupDropZones(_underMouseInfoCache.collapsedGroupUnderTarget);
                _groupOpenHelper.UpdateCollapsedGroupTimers(_underMouseInfoCache.collapsedGroupWithDropZoneUnderTarget);

                var dragTime = MediaVMBase.MediaProvider.GlobalTimeToMixerTime(GlobalTimeOfMouse, _underMouseInfoCache.MediaListHostUnderTarget.MixerId);
                var initialDragPointFrame = Convert.ToInt64(dragParamDict[_id].InitialDragPoint.X / MediaVMBase.PixelsPerFrameProvider.PixelsPerFrame);
                // Example: mouse at mixer frame 500, grab X 60 at 2 pixels per frame is frame 30,
                // so the media starts at 470.
                long startTime = dragTime - initialDragPointFrame;

                //apply snapping
                var snappedContext = MediaVMBase.SnaplineManager.GetDragSnapPointsOnSelectedMedia();
                // A snap result replaces the mouse-derived time with the original start plus the
                // snap offset.
                if (snappedContext != null)
                {
                    startTime = MediaVMBase.StartTimeNoAdjust + snappedContext.Value.Offset;
                }

                // Snap lines are shown only while Shift is held.
                bool showSnapLines = (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift) != 0;
                MediaVMBase.MediaDragger.UpdateDrag(_underMouseInfoCache.TrackIdUnderTarget, startTime, showSnapLines);
                e.Handled = true;
            }

            UnFreezeMousePosition();
        }

        /// <summary>
        /// Falls back to the stored media when this view has lost its media view model, unless the
        /// entry was flagged as continuing on a re-created element.
        /// </summary>
        private MediaViewModelBase GetValidMediaViewModel()
        {
            var mediaVM = MediaVMBase;
            if (mediaVM == null)
            {
                Dictionary<Guid, DragParameter> dragParamDict = DragParameterManager.Instance.DragParameterDictionary;
                if (dragParamDict.ContainsKey(_id) && dragParamDict[_id].KeepDraggerRunning == false)
                {
                    mediaVM = dragParamDict[_id].MediaBeingDragged;
                }
            }
            return mediaVM;
        }

        private void AttachedElementDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var mediaViewModel = GetValidMediaViewModel();
            if (mediaViewModel !=  null)
            {
                // True only for an adopted entry still flagged, in which case the dragger stays
                // running.
                bool keepDragging = _dragParameter != null && _dragParameter.KeepDraggerRunning;

                if (!keepDragging && _doubleClickOccurred == false)
                {
                    mediaViewModel.MediaDragger.EndDrag(mediaViewModel, !e.Canceled);
                }
                mediaViewModel.SnaplineManager.FinishSnappedDragging();

                // True only for a press and release with no effective move, no double click and no
                // carried-over drag.
                var dragOrClick = !_movedDuringDrag && !_doubleClickOccurred && !keepDragging;
                if (!IsMediaDragDrop)
                {
                    var shouldToggleSelect = Util.IsMultipleSelectionKeyDown();
                    //Handle selecting if there was a simple mouse click
                    if (dragOrClick)
                    {
                        if (TransitionVM != null)
                        {
                            // With the multi-select key held the previous state is flipped;
                            // otherwise the item is selected.
                            var shouldSelect = shouldToggleSelect ? !_transitionWasSelected : true;
                            _mediaManager?.SetIsTransitionSelected(TransitionVM.TransitionId, shouldSelect, shouldToggleSelect);
                        }
                        else if (mediaViewModel.TrackProvider.IsMediaDragging)
                        {
                            var shouldSelect = shouldToggleSelect ? !_mediaWasSelected : true;
                            _mediaManager?.SetIsMediaSelected(mediaViewModel.MediaId, shouldSelect, shouldToggleSelect);
                        }
                    }
                }

                if (!keepDragging) mediaViewModel.TrackProvider.IsMediaDragging = false;
            }

            // Cleanup runs even when no media view model was found, so the entry and group drop
            // zones never outlive the gesture.
            DragParameterManager.Instance.RemoveDragParameter(_id);
            _dragParameter = null;
            _groupOpenHelper.Reset();
            _mediaManager?.HideAllCollapsedGroupDropZones();
            e.Handled = true;
            _doubleClickOccurred = false;
        }

        /// <summary>
        /// Runs when a media view is (re)loaded, which lets a drag that began on a replaced element
        /// carry on here.
        /// </summary>
        private void AttachedElementLoaded(object sender, EventArgs e)
        {
            if (MediaVMBase != null)
            {
                var dragParamDict = DragParameterManager.Instance.DragParameterDictionary;
                if (dragParamDict.Count > 0)
                {
                    // Only the first dictionary entry is compared against this view's media.
                    if (dragParamDict.First().Value.MediaBeingDragged == MediaVMBase)
                    {
                        // Flags every entry, including the one adopted below, so
                        // GetValidMediaViewModel stops falling back to stored media for them.
                        DragParameterManager.Instance.SetKeepDraggerControllerRunning();
                        _dragParameter = dragParamDict.First().Value;
                        // A left press on a Thumb starts a new drag, so DragStarted runs again
                        // here with the adopted entry.
                        RaiseMouseLeftButtonDownOnAttachedElement();
                    }
                }
                else
                {
                    // With no drag registered, any dragger state is ended; if the track still
                    // reports dragging, a press is re-raised to resume it.
                    MediaVMBase.MediaDragger.EndDrag(MediaVMBase, true);
                    if (MediaVMBase.TrackProvider.IsMediaDragging) RaiseMouseLeftButtonDownOnAttachedElement();
                }
            }
        }

        private void RaiseMouseLeftButtonDownOnAttachedElement()
        {
            var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left)
            {
                RoutedEvent = UIElement.MouseLeftButtonDownEvent
            };
            _attachedElement.RaiseEvent(args);
            // Capture keeps later moves and the release routed to this element.
            Mouse.Capture(_attachedElement, CaptureMode.Element);
        }

        private void AttachedElementRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Transitions are ignored on right click.
            if (MediaVMBase == null || TransitionVM != null) return;

            var deselect = MediaVMBase.IsSelected;
            MediaVMBase.SetIsSelected(true, deselect);
        }

        private void AttachedElementDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Also suppresses the drag that the double click itself produces.
            _doubleClickOccurred = true;
            if (TransitionVM != null) return;

            GetValidMediaViewModel().SetIsSelected(true);
        }
        #endregion

        /// <summary>
        /// State for one drag gesture, shared across elements through the dictionary.
        /// </summary>
        private class DragParameter
        {
            public MediaViewModelBase MediaBeingDragged;
            public Point InitialDragPoint;
            public double GroupVerticalDragOffset;
            public bool DragStarted;
            public bool KeepDraggerRunning;
        }

        /// <summary>
        /// One lazily created instance serves every TimelineMediaMover, so a new element can find a
        /// drag started by an old one.
        /// </summary>
        private class DragParameterManager
        {
            public DragParameterManager() { }
            static DragParameterManager _instance;
            public static DragParameterManager Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new DragParameterManager();
                    }
                    return _instance;
                }
            }

            readonly Dictionary<Guid, DragParameter> _dragParameterDictionary = new Dictionary<Guid, DragParameter>();
            public Dictionary<Guid, DragParameter> DragParameterDictionary
            {
                get { return _dragParameterDictionary; }
            }

            public void AddDragParameter(Guid id, DragParameter param)
            {
                // A null parameter becomes a fresh entry with a zero grab point.
                _dragParameterDictionary.Add(id, param != null ? param : new DragParameter() { InitialDragPoint = default(Point) });
            }

            public void RemoveDragParameter(Guid id)
            {
                _dragParameterDictionary.Remove(id);
            }

            public void SetKeepDraggerControllerRunning()
            {
                foreach (var param in _dragParameterDictionary)
                {
                    param.Value.KeepDraggerRunning = true;
                }
            }
        }
    }
}
