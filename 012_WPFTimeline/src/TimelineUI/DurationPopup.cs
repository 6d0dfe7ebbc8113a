/*
 * Shows a popup where the user types a new duration for one or more timeline media items, then
 * publishes the result. When an event aggregator is assigned, the popup subscribes to a prompt
 * event. The prompt handler stores the change infos and picks a host item. It scrolls that item
 * into view, opens the popup and seeds the duration and its maximum. Duration in time units and
 * DurationInSeconds are kept in step by their change callbacks, and placement comes from the
 * custom placement callback. On close, a change-duration event is published only if OK or Enter
 * set the commit flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Routines;

using Prism.Events;

using WPFCommonFiles.CustomControls;

namespace WPFTimeline.TimelineUI {
    /// <summary>
    /// Interaction logic for DurationPopup.xaml
    /// </summary>
    public partial class DurationPopup : Popup {
        #region data

        /// <summary>
        /// Upper bound shown to the user, rounded to two decimals; the Closed handler compares
        /// DurationInSeconds against it to decide whether to use the exact maximum instead.
        /// </summary>
        public static readonly DependencyProperty MaxDurationInSecondsProperty = DependencyProperty.Register(
            "MaxDurationInSeconds", typeof(double), typeof(DurationPopup),
            new PropertyMetadata(1.0));
        /// <summary>
        /// The Duration and DurationInSeconds callbacks set each other. The cycle ends once a set
        /// stores an unchanged value, because WPF raises no change callback then.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register(
            "Duration", typeof(long), typeof(DurationPopup),
            new PropertyMetadata(1L, OnDurationChanged));
        public static readonly DependencyProperty DurationInSecondsProperty = DependencyProperty.Register(
            "DurationInSeconds", typeof(double), typeof(DurationPopup),
            new PropertyMetadata(1.0, OnDurationInSecondsChanged));
        public static readonly DependencyProperty EventAggregatorProperty = DependencyProperty.Register(
            "EventAggregator", typeof(IEventAggregator), typeof(DurationPopup),
            new PropertyMetadata(null, OnEventAggregatorChanged));
        public static readonly DependencyProperty MediaTimeCalculationServiceProperty = DependencyProperty.Register(
            "MediaTimeCalculationService", typeof(WPFTimeline.ViewModel.MediaViewModel.IMediaTimeCalculationService), typeof(DurationPopup));
        public static readonly DependencyProperty ReferenceElementProperty = DependencyProperty.Register(
            "ReferenceElement", typeof(FrameworkElement), typeof(DurationPopup));
        public static readonly DependencyProperty ParentScrollViewerProperty = DependencyProperty.Register(
            "ParentScrollViewer", typeof(ArrowKeySuppressingScrollViewer), typeof(DurationPopup));

        #region private data
        /// <summary>
        /// Stays -1 until PositionPopup computes it from the edit rate. GetHostInfoForPopup and the
        /// prompt handler also use it as the room assumed for an item with no following media.
        /// </summary>
        private long _maxDuration = -1;
        /// <summary>
        /// Maximum in time units for the current prompt, kept so a commit at the maximum can use
        /// the exact value rather than one converted back from rounded seconds.
        /// </summary>
        private long _promptMaxDuration = -1;

        /// <summary>
        /// Starts empty and is replaced only by a non-empty prompt; both the placement and the
        /// published event are built from it.
        /// </summary>
        private IEnumerable<WPFTimeline.MediaDuration.DurationChangeInfo> _durationChangeInfos =
            new List<WPFTimeline.MediaDuration.DurationChangeInfo>();

        /// <summary>
        /// Set only by the OK button or Enter, read and cleared in the Closed handler.
        /// </summary>
        private bool _commitChanges;

        #endregion private data
        #endregion data
        #region constructor

        public DurationPopup() {
            InitializeComponent();
            Closed += DurationPopupClosed;
            DurationTextBox.KeyDown += DurationTextBoxKeyDown;
            CustomPopupPlacementCallback += PositionPopup;
        }

        /// <summary>
        /// Places the popup from the host item's global start plus range start, converted to a
        /// frame, together with the viewport, zoom and track heights. It returns no placements when
        /// the host has no media, otherwise one point with no primary axis.
        /// </summary>
        public CustomPopupPlacement[] PositionPopup(Size popupSize, Size targetSize, Point offset) {
            // The checked multiply throws OverflowException instead of wrapping if the edit rate
            // is very large.
            _maxDuration = checked(43200L * TimelineVM.ProjectRatesProvider.EditRate);

            WPFTimeline.MediaDuration.DurationChangeInfo hostInfoForPopup = GetHostInfoForPopup();
            if (hostInfoForPopup.Media == null) {
                return Array.Empty<CustomPopupPlacement>();
            }

            long hostMediaEndTime = checked(hostInfoForPopup.Media.MediaTimeDetails.GlobalStartTime + hostInfoForPopup.ParametricRange.Start);
            double heightFromTopOfTrackToBottomOfTimeline = TimelineVM.TrackProvider.GetHeightFromTopOfTrackToBottomOfTimeline(hostInfoForPopup.Media.ParentTrack.TrackId);
            double keyframePanelHeight = hostInfoForPopup.Media.KeyframePanelHeight;

            Point popupPoint = WPFTimeline.Helpers.PopupPlacementCalculator.CalcDurationPopupPlacement(
                popupSize,
                VisualTreeHelper.GetDpi(this),
                SharedManagedTypes.TimeHelper.TimeUnitsToFrame(hostMediaEndTime,
                    TimelineVM.ProjectRatesProvider.DurationPerFrame),
                TimelineVM.ViewportInfoProvider.ViewportStartFrame,
                TimelineVM.ViewportInfoProvider.ViewportBottomOffset,
                TimelineVM.ViewportInfoProvider.ViewportTopOffset,
                TimelineVM.ViewportInfoProvider.ViewportExtentHeight,
                TimelineVM.PixelsPerFrameProvider.PixelsPerFrame,
                heightFromTopOfTrackToBottomOfTimeline,
                keyframePanelHeight);

            return new[] { new CustomPopupPlacement(popupPoint, PopupPrimaryAxis.None) };
        }

        /// <summary>
        /// Picks the item with the most room after it, counting -1 (no following media) as
        /// _maxDuration. With gaps 100 and -1 and _maxDuration 500, the second item wins, and ties
        /// keep source order because OrderByDescending is stable. First() throws on an empty
        /// sequence, which the prompt handler prevents by returning early.
        /// </summary>
        private WPFTimeline.MediaDuration.DurationChangeInfo GetHostInfoForPopup() {
            return _durationChangeInfos
                .OrderByDescending(dci =>
                    dci.Media.TimeToNextMedia != -1 ? dci.Media.TimeToNextMedia : _maxDuration)
                .First();
        }

        /// <summary>
        /// DataContext is cast directly, so any other type there throws InvalidCastException.
        /// </summary>
        private WPFTimeline.ViewModel.TimelineViewModel.TimelineViewModel TimelineVM {
            get {
                return (WPFTimeline.ViewModel.TimelineViewModel.TimelineViewModel)DataContext;
            }
        }

        /// <summary>
        /// Only marks the commit and closes; the publishing happens in DurationPopupClosed.
        /// </summary>
        private void durationOKButton_Click(object sender, RoutedEventArgs e) {
            _commitChanges = true;
            IsOpen = false;
        }

        /// <summary>
        /// Runs on every close, whether from OK, Enter, Escape or closing by other means, so the
        /// flag decides whether anything is published.
        /// </summary>
        private void DurationPopupClosed(object sender, EventArgs args) {
            if (_commitChanges) {
                long requestedDuration = Duration;
                // At or past the rounded maximum, the exact _promptMaxDuration replaces the
                // converted value. This keeps two-decimal rounding from pushing the end past the
                // next item or stopping short of it.
                if (DurationInSeconds >= MaxDurationInSeconds) {
                    requestedDuration = _promptMaxDuration;
                }
                EventAggregator.GetEvent<WPFTimeline.MediaDuration.ChangeDurationForMediaEvent>()
                    .Publish(
                        new WPFTimeline.MediaDuration.ChangeDurationForMediaEventArgs(
                            _durationChangeInfos.Select(dci =>
                                new WPFTimeline.MediaDuration.DurationChangeInfo {
                                    Media = dci.Media,
                                    ParametricRange = new InteropDependencies.Range<long>(dci.ParametricRange.Start, checked(dci.ParametricRange.Start + requestedDuration))
                                })));
            }
            // Cleared so a later close without OK or Enter does not publish again.
            _commitChanges = false;
        }

        private void DurationTextBoxKeyDown(object sender, KeyEventArgs args) {
            // Enter commits like the OK button, while Escape closes with the flag still false,
            // discarding the edit.
            if (args.Key == Key.Enter) {
                _commitChanges = true;
                IsOpen = false;
            }
            if (args.Key == Key.Escape) {
                IsOpen = false;
            }
        }

        #endregion constructor
        #region bound public API

        public double MaxDurationInSeconds {
            get {
                return (double)GetValue(MaxDurationInSecondsProperty);
            }
            set {
                SetValue(MaxDurationInSecondsProperty, value);
            }
        }
        public long Duration {
            get {
                return (long)GetValue(DurationProperty);
            }
            set {
                SetValue(DurationProperty, value);
            }
        }
        private static void OnDurationChanged(object sender, DependencyPropertyChangedEventArgs e) {
            ((DurationPopup)sender).OnDurationChanged();
        }

        /// <summary>
        /// Seconds are rounded to two decimals, so converting them back may shift Duration slightly
        /// before the values settle.
        /// </summary>
        private void OnDurationChanged() {
            DurationInSeconds =
                SharedManagedTypes.TimeHelper.ConvertFromTimeUnitsToSeconds(Duration, TimelineVM.ProjectRatesProvider.EditRate, 2);
        }

        public double DurationInSeconds {
            get {
                return (double)GetValue(DurationInSecondsProperty);
            }
            set {
                SetValue(DurationInSecondsProperty, value);
            }
        }
        private static void OnDurationInSecondsChanged(object sender, DependencyPropertyChangedEventArgs e) {
            ((DurationPopup)sender).OnDurationInSecondsChanged();
        }
        private void OnDurationInSecondsChanged() {
            Duration = 
                SharedManagedTypes.TimeHelper.ConvertFromSecondsToTimeUnits(DurationInSeconds, TimelineVM.ProjectRatesProvider.EditRate);
        }

        /// <summary>
        /// Handles the prompt event. It is ignored without a reference element or while zooming,
        /// and an empty request closes any open popup without reopening.
        /// </summary>
        private void OnPromptForDurationRequest(
            IEnumerable<WPFTimeline.MediaDuration.DurationChangeInfo> durationChangeInfos) {
            if (ReferenceElement == null) {
                return;
            }

            if (TimelineVM.PixelsPerFrameProvider.IsZooming) {
                return;
            }

            // Closing first runs DurationPopupClosed, which publishes nothing unless the flag was
            // already set.
            IsOpen = false;

            if (!durationChangeInfos.Any()) {
                return;
            }

            _durationChangeInfos = durationChangeInfos;

            WPFTimeline.MediaDuration.DurationChangeInfo hostInfoForPopup = GetHostInfoForPopup();
            // The host is scrolled into view and layout is forced before opening, so placement
            // uses the scrolled positions.
            TimelineVM.ScrollToShowMedia(hostInfoForPopup.Media);

            ReferenceElement.UpdateLayout();

            PlacementTarget = ReferenceElement;

            IsOpen = true;

            long maxDuration = _maxDuration;
            // Stays 1 when the host has no media, so the dialog still opens with a nonzero value.
            long currentDuration = 1;
            if (hostInfoForPopup.Media != null) {
                long startTime = hostInfoForPopup.ParametricRange.Start;
                currentDuration = checked(hostInfoForPopup.ParametricRange.End - startTime);
                // On a non-magnetic track the item may grow only into the gap before the next
                // item: a current 200 plus a gap of 50 gives a maximum of 250. Otherwise
                // _maxDuration applies.
                if (!hostInfoForPopup.Media.ParentTrack.IsMagnetic &&
                    hostInfoForPopup.Media.TimeToNextMedia != -1) {
                    maxDuration = checked(currentDuration + hostInfoForPopup.Media.TimeToNextMedia);
                }
            }
            _promptMaxDuration = maxDuration;
            MaxDurationInSeconds =
                SharedManagedTypes.TimeHelper.ConvertFromTimeUnitsToSeconds(maxDuration,
                    TimelineVM.ProjectRatesProvider.EditRate, 2);
            // Set after the maximum so the seconds callback fills DurationInSeconds. If the value
            // equals the previous Duration, no callback runs and the old seconds remain.
            Duration = currentDuration;
            DurationTextBox.Focus();
        }

        public IEventAggregator EventAggregator {
            get {
                return (IEventAggregator)GetValue(EventAggregatorProperty);
            }
            set {
                SetValue(EventAggregatorProperty, value);
            }
        }
        private static void OnEventAggregatorChanged(object sender, DependencyPropertyChangedEventArgs e) {
            ((DurationPopup)sender).OnEventAggregatorChanged();
        }
        /// <summary>
        /// Subscribes every time the property changes, using the new aggregator's prompt event.
        /// </summary>
        private void OnEventAggregatorChanged() {
            EventAggregator.GetEvent<WPFTimeline.MediaDuration.PromptForDurationChangeEvent>()
                .Subscribe(OnPromptForDurationRequest);
        }

        public WPFTimeline.ViewModel.MediaViewModel.IMediaTimeCalculationService MediaTimeCalculationService {
            get {
                return
                    (WPFTimeline.ViewModel.MediaViewModel.IMediaTimeCalculationService)GetValue(
                        MediaTimeCalculationServiceProperty);
            }
            set {
                SetValue(MediaTimeCalculationServiceProperty, value);
            }
        }

        public FrameworkElement ReferenceElement {
            get {
                return (FrameworkElement)GetValue(ReferenceElementProperty);
            }
            set {
                SetValue(ReferenceElementProperty, value);
            }
        }

        public ArrowKeySuppressingScrollViewer ParentScrollViewer {
            get {
                return (ArrowKeySuppressingScrollViewer)GetValue(ParentScrollViewerProperty);
            }
            set {
                SetValue(ParentScrollViewerProperty, value);
            }
        }
        #endregion bound public API
    }
}
