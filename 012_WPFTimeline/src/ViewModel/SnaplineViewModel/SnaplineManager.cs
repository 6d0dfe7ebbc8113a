using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using InteropDependencies;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Timeline;
using SnapContext = WPFCommonFiles.DataTypes.SnapContext;
using SnapDragContext = WPFCommonFiles.DataTypes.SnapDragContext;
using InteropDependencies.Registry;
using SharedManagedTypes;

namespace WPFTimeline.ViewModel.SnaplineViewModel
{
    /// <summary>
    /// Turns snap points from the timeline gate into visible snap lines during a drag and keeps a
    /// snap while the mouse stays near the position where snapping began.
    /// </summary>
    public class SnaplineManager : WPFCommonViewModel.ViewModel.ViewModelBase, ISnaplineManager, IDisposable
    {
        private readonly IEditorInterop _editorInterop;
        private readonly ITimeline _timeline;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;
        
        private SnapContext? _nearestSnapPoint;
        private Point? _snapMousePosition;

        /// <summary>
        /// Snap radius on screen; converted to frames whenever the zoom changes.
        /// </summary>
        public const long SnapRadiusPixels = 10;
        private long _snapRadiusFrames;

        public ObservableCollection<SnaplineViewModel> Snaplines { get; } = new ObservableCollection<SnaplineViewModel>();

        public SnaplineManager(IEditorInterop editorInterop, IPixelsPerFrameProvider pixelsPerFrameProvider, IProjectRatesProvider projectRatesProvider)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _timeline = editorInterop.GetTimelineGate();

            // Unsubscribed in Dispose, since the provider would otherwise keep this manager alive.
            _pixelsPerFrameProvider.PixelsPerFrameChanged += this.PixelsPerFrameProviderOnPixelsPerFrameChanged;
            // Runs once now so the frame radius is valid before the first drag.
            PixelsPerFrameProviderOnPixelsPerFrameChanged(this, EventArgs.Empty);

            // Replaces the instance set by the initializer; bindings made before this point would
            // see the old collection.
            Snaplines = new ObservableCollection<SnaplineViewModel>();
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _pixelsPerFrameProvider.PixelsPerFrameChanged -= this.PixelsPerFrameProviderOnPixelsPerFrameChanged;
            }
        }

        #endregion IDisposable implementation

        /// <summary>
        /// The first call of a drag records the snap mouse position and draws lines; later calls
        /// reuse that position and only test the radius.
        /// </summary>
        private SnapContext? AddSnaplinesAtTime(IEnumerable<SnapContext> snapPoints, Point mousePosition)
        {
            //need to always calculate the snap points list, so that native can save out the positions that were calculated
            //for snapping
            var points = snapPoints.ToList();

            // No snap points ends the snap and forgets the stored position, so the next non-empty
            // result starts fresh.
            if (points.Count == 0)
            {
                ClearSnaplines();
                _snapMousePosition = null;
                return null;
            }

            //if we already have positions for snapping, use those and ignore any new snaplines sent by the native layer
            if (_snapMousePosition != null)
            {
                return CheckIfInSnapRadius(mousePosition);
            }

            // Shifts the mouse X by the first point's offset in pixels, giving the X at which the
            // drag snapped; later moves are measured from it.
            _snapMousePosition = new Point(mousePosition.X + _pixelsPerFrameProvider.TimeUnitsToPixels(points[0].Offset),
                mousePosition.Y);

            // Lines are only added here, never replaced, so callers must clear before a new set,
            // which the reset paths do.
            foreach (var point in points)
            {
                Snaplines.Add(new SnaplineViewModel(this, _pixelsPerFrameProvider)
                {
                    GlobalFrame = TimeHelper.TimeUnitsToFrame(point.GlobalTime, _projectRatesProvider.DurationPerFrame)
                });
            }


            OnPropertyChanged(nameof(ShouldShowSnaplines));

            //assuming that the native layer returns these lines in the order they should appear
            return points.First();
        }

        public void ClearSnaplines()
        {
            Snaplines.Clear();
            OnPropertyChanged(nameof(ShouldShowSnaplines));
        }

        public void FinishSnappedDragging()
        {
            ClearSnaplines();
            _timeline.DragFinished();
        }

        /// <summary>
        /// If we have a valid _nearestSnapPoint, and it is within a certain number of pixels of the mouse,
        /// return an updated SnapContext based on _nearestSnapPoint.
        ///
        /// Otherwise, clear the snaplines and the saved snap mouse position.
        /// </summary>
        private SnapContext? CheckIfInSnapRadius(Point mousePosition)
        {
            SnapContext? ongoingSnapContext = null;

            // The radius grows by one frame width, rounded up, so at high zoom a single frame step
            // does not break the snap. Example: 4.2 pixels per frame gives a radius under 15
            // pixels.
            if (_nearestSnapPoint != null &&
                Math.Abs(mousePosition.X - _snapMousePosition.Value.X) <
                    (SnapRadiusPixels + Math.Ceiling(_pixelsPerFrameProvider.PixelsPerFrame)))
            {
                // Offset is zero because the mouse is already held at the snapped time.
                ongoingSnapContext = new SnapContext
                {
                    Offset = 0,
                    GlobalTime = _nearestSnapPoint.Value.GlobalTime,
                    MediaId = _nearestSnapPoint.Value.MediaId,
                    KeyframeId = _nearestSnapPoint.Value.KeyframeId,
                    TrackId = _nearestSnapPoint.Value.TrackId
                };
            }
            else
            {
                ClearSnaplines();
                _snapMousePosition = null;
            }
            return ongoingSnapContext;
        }

        /// <summary>
        /// Ctrl held flips whether the timeline snaps on this query.
        /// </summary>
        private bool ShouldInvertSnappingBehavior => Keyboard.Modifiers.HasFlag(ModifierKeys.Control);

        #region private methods for snapping

        /// <summary>
        /// Method that will add snap lines based on the drag of a media.
        /// Use key Ctrl to invert the behavior of the snaplines.
        /// </summary>
        /// <returns>SnapContext object with the nearest snapping context</returns>
        public SnapContext? GetDragSnapPointsAtTime(long time, Point mousePosition)
        {
            _nearestSnapPoint = AddSnaplinesAtTime(_timeline.GetDragSnapPointsAtTime(time, ShouldInvertSnappingBehavior),
                mousePosition);
            return _nearestSnapPoint;
        }

        /// <summary>
        /// Method that will add snap lines based on the drag of the playhead. Use the toolbar items
        /// to set the behavior of the snapping.
        /// </summary>
        public SnapContext? GetDragSnapPointsForPlayheadAtTime(long time, Point mousePosition)
        {
            // Ctrl inverts the toolbar playhead setting: snapping happens when exactly one of the
            // two is true.
            if (ShouldInvertSnappingBehavior ^ PlayheadSnapToTimeline)
            {
                // Inversion is already resolved here, so false is passed to the timeline.
                _nearestSnapPoint = AddSnaplinesAtTime(_timeline.GetDragSnapPointsAtTime(time, false), mousePosition);
            }
            else
            {
                ClearSnaplines();
                _nearestSnapPoint = null;
            }

            return _nearestSnapPoint;
        }

        /// <summary>
        /// Similar to GetDragSnapPointsAtTime, this method does the same thing while also looking at all
        /// selected media and snaps based on the start/ends. Shift media logic uses this to not overlap
        /// the media dragged.
        /// </summary>
        public SnapContext? GetDragSnapPointsOnSelectedMedia(Point mousePosition)
        {
            _nearestSnapPoint =
                AddSnaplinesAtTime(_timeline.GetDragSnapPointsOnSelectedMedia(ShouldInvertSnappingBehavior), mousePosition);
            return _nearestSnapPoint;
        }

        public SnapContext? GetDragSnapPointsOnDraggingAnimations(Point mousePosition)
        {
            _nearestSnapPoint = AddSnaplinesAtTime(_timeline.GetDragSnapPointsOnDraggingAnimations(ShouldInvertSnappingBehavior), mousePosition);
            return _nearestSnapPoint;
        }

        public void PrepareDragContext(SnapDragContext context)
        {
            // A new drag must measure from its own first snap, not a stale one.
            _snapMousePosition = null;

            // Snap radius in frames, at least one, passed to the timeline in time units.
            var radius = TimeHelper.FrameToTimeUnits(_snapRadiusFrames, _projectRatesProvider.DurationPerFrame);

            _timeline.PrepareForSnapping(context, radius);
        }

        public bool ShouldShowSnaplines => Snaplines.Count > 0;

        #endregion private methods for snapping

        public bool PlayheadSnapToTimeline
        {
            // Stored in native config, so the value is read fresh on each get.
            get => _editorInterop.GetNativeConfigBoolValue(NativeConfigType.PlayheadSnap);
            set
            {
                _editorInterop.SetNativeConfigBoolValue(NativeConfigType.PlayheadSnap, value);
                OnPropertyChanged(nameof(PlayheadSnapToTimeline));
            }
        }

        private void PixelsPerFrameProviderOnPixelsPerFrameChanged(object sender, EventArgs e)
        {
            // At least one frame, so zooming far out never yields a zero snap radius.
            _snapRadiusFrames = Math.Max(_pixelsPerFrameProvider.PixelsToFrames(SnapRadiusPixels), 1);
        }
    }
}
