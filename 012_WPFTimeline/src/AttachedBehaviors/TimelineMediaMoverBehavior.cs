/*
 * Connects a timeline media thumb to TimelineMediaMoverBehaviorLogic, which does the actual
 * moving. The thumb's load event, its drag start, delta and completion events, its
 * right-button-down event and its double-click event are each passed to the logic. The logic is
 * built only once the thumb is loaded, its media view model is found and all seven service
 * dependency properties are set. Initialize is called on Loaded and again on every service
 * property change, so whichever of these comes last creates the logic. Drag state lives in one
 * static ActiveDragProvider shared by every behavior instance. Because of this, when media is
 * detached and reattached, the new thumb can pick up the drag through the RestartDrag event.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Timeline;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Drags;
using WPFTimeline.Interfaces;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFSharedFiles;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// The thumb must sit inside a CustomControls.TimelineMediaViewBase for the behavior to do
    /// anything.
    /// </summary>
    public class TimelineMediaMoverBehavior : Behavior<Thumb>
    {
        #region Member variables

        /// <summary>
        /// This stays null until Initialize succeeds. Until then, every thumb event handler returns
        /// without acting.
        /// </summary>
        private TimelineMediaMoverBehaviorLogic _timelineMediaMoverBehaviorLogic;
        /// <summary>
        /// This is looked up again at each drag start. Drag deltas use it for the mouse position
        /// and the height they pass to the logic.
        /// </summary>
        private FrameworkElement _timelineHost;
        /// <summary>
        /// Filled on first access to MediaVisual, so the visual tree is searched only once per
        /// behavior.
        /// </summary>
        private Visual _mediaVisual;
        /// <summary>
        /// This is added to the ripple insert color key time. For example, a 300 ms key time gives
        /// a 400 ms ripple insert timer.
        /// </summary>
        private static readonly TimeSpan RippleInsertAdditionAfterColorAnimation = TimeSpan.FromMilliseconds(100);

        #endregion

        #region Attached properties

        /// <summary>
        /// Set to true on the element that drag coordinates are measured against. At drag start,
        /// the thumb's ancestors are searched for the first element with this set.
        /// </summary>
        public static readonly DependencyProperty IsTimelineHostProperty = DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("IsTimelineHost"), typeof(bool), typeof(TimelineMediaMoverBehavior), new FrameworkPropertyMetadata(false));

        #endregion

        #region Properties

        public IDragState DragState
        {
            get { return (IDragState)GetValue(DragStateProperty); }
            set { SetValue(DragStateProperty, value); }
        }
        /// <summary>
        /// Like the other service properties below, any change calls OnDependencySet. That call
        /// retries Initialize, so the logic appears as soon as the last missing value arrives.
        /// </summary>
        public static readonly DependencyProperty DragStateProperty =
            DependencyProperty.RegisterAttached("DragState",
                typeof(IDragState), typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        public IMediaManager MediaManager
        {
            get { return (IMediaManager)GetValue(MediaManagerProperty); }
            set { SetValue(MediaManagerProperty, value); }
        }
        public static readonly DependencyProperty MediaManagerProperty =
            DependencyProperty.Register("MediaManager", typeof(IMediaManager), 
                typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        public ISnaplineManager SnaplineManager
        {
            get { return (ISnaplineManager)GetValue(SnaplineManagerProperty); }
            set { SetValue(SnaplineManagerProperty, value); }
        }
        public static readonly DependencyProperty SnaplineManagerProperty =
            DependencyProperty.Register("SnaplineManager", typeof(ISnaplineManager),
                typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        public IMediaProvider MediaProvider
        {
            get { return (IMediaProvider)GetValue(MediaProviderProperty); }
            set { SetValue(MediaProviderProperty, value); }
        }
        public static readonly DependencyProperty MediaProviderProperty =
            DependencyProperty.Register("MediaProvider", typeof(IMediaProvider),
                typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        public IMediaTimeCalculationService MediaTimeCalculationService
        {
            get { return (IMediaTimeCalculationService)GetValue(MediaTimeCalculationServiceProperty); }
            set { SetValue(MediaTimeCalculationServiceProperty, value); }
        }
        public static readonly DependencyProperty MediaTimeCalculationServiceProperty =
            DependencyProperty.Register("MediaTimeCalculationService", typeof(IMediaTimeCalculationService),
                typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        public IMediaDragger MediaDragger
        {
            get { return (IMediaDragger)GetValue(MediaDraggerProperty); }
            set { SetValue(MediaDraggerProperty, value); }
        }
        public static readonly DependencyProperty MediaDraggerProperty =
            DependencyProperty.Register("MediaDragger", typeof(IMediaDragger),
                typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        public IMediaMoverTargetCalculator MediaMoverTargetCalculator
        {
            get { return (IMediaMoverTargetCalculator)GetValue(MediaMoverTargetCalculatorProperty); }
            set { SetValue(MediaMoverTargetCalculatorProperty, value); }
        }
        public static readonly DependencyProperty MediaMoverTargetCalculatorProperty =
            DependencyProperty.Register("MediaMoverTargetCalculator", typeof(IMediaMoverTargetCalculator),
                typeof(TimelineMediaMoverBehavior), new PropertyMetadata(null, OnDependencySet));

        #endregion

        #region Internal classes

        /// <summary>
        /// Stores active drag in a static context, so that detached media (like captions) can be migrated to new parents cleanly.
        /// </summary>
        private class ActiveDragProvider : IActiveDragProvider
        {
            private static IActiveDragProvider _instance;
            /// <summary>
            /// Created lazily on first access and shared by all behavior instances. A drag begun on
            /// one thumb is therefore visible to the thumb that replaces it after media is
            /// reattached.
            /// </summary>
            public static IActiveDragProvider Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new ActiveDragProvider();
                    }
                    return _instance;
                }
            }

            /// <summary>
            /// Set by the logic when a drag begins and cleared when a drag completes without being
            /// kept running.
            /// </summary>
            public ActiveDrag ActiveDrag { get; set; }
        }

        #endregion

        #region Construction

        public TimelineMediaMoverBehavior()
        {
        }

        #endregion

        #region Overriden members

        /// <summary>
        /// Only event subscriptions are made here. All real setup waits for Loaded or for the
        /// service properties.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AttachedElementLoaded;
            AssociatedObject.DragStarted += AttachedElementDragStarted;
            AssociatedObject.DragDelta += AttachedElementDragDelta;
            AssociatedObject.DragCompleted += AttachedElementDragCompleted;
            AssociatedObject.MouseRightButtonDown += AttachedElementRightButtonDown;
            AssociatedObject.MouseDoubleClick += AttachedElementDoubleClick;
        }

        #endregion

        #region Logic

        /// <summary>
        /// Returns at once if the logic already exists, so the logic and its RestartDrag
        /// subscription are created at most once. Returns quietly while any precondition is
        /// missing, since a later call will retry.
        /// </summary>
        private void Initialize()
        {
            if (_timelineMediaMoverBehaviorLogic != null)
            {
                return;
            }

            if (AssociatedObject == null ||
                !AssociatedObject.IsLoaded ||
                MediaBeingMoved == null ||
                MediaManager == null ||
                SnaplineManager == null ||
                MediaProvider == null ||
                MediaTimeCalculationService == null ||
                MediaDragger == null ||
                DragState == null ||
                MediaMoverTargetCalculator == null)
            {
                return;
            }

            // The resource must exist and be a KeyTime, because the unboxing cast fails otherwise.
            TimeSpan keyTimerSpan = ((System.Windows.Media.Animation.KeyTime)Application.Current.Resources[NeverTranslateClass.NeverTranslate("KeyTime_RippleInsertColorChangeTime")]).TimeSpan;
            // Each ripple inserter gets its own timer. The timer span is the color change key time
            // plus the fixed extra delay.
            var rippleInserter = new RippleInsertResolver(new TimerWrapper(keyTimerSpan + RippleInsertAdditionAfterColorAnimation));
            var replacer = new ReplaceMediaResolver(new TimerWrapperFactory(), MediaProvider);

            _timelineMediaMoverBehaviorLogic = new TimelineMediaMoverBehaviorLogic(rippleInserter, 
                replacer, 
                MediaManager, 
                SnaplineManager, 
                MediaProvider, 
                MediaTimeCalculationService,
                MediaDragger,
                DragState,
                MediaMoverTargetCalculator, 
                ActiveDragProvider.Instance);

            // Must be subscribed before HandleLoaded runs, because HandleLoaded may raise
            // RestartDrag straight away for a drag that survived reattachment.
            _timelineMediaMoverBehaviorLogic.RestartDrag += OnRestartDrag;

            // If the shared active drag belongs to this media, the logic keeps the dragger running
            // and requests a restarted drag.
            _timelineMediaMoverBehaviorLogic.HandleLoaded(MediaBeingMoved, TransitionDoingMove);
        }

        /// <summary>
        /// Null when the ancestor visual is missing or its DataContext is not a MediaViewModelBase.
        /// The logic treats null media as "nothing to move".
        /// </summary>
        private MediaViewModelBase MediaBeingMoved => MediaVisual is CustomControls.TimelineMediaViewBase timelineMediaViewBase ? timelineMediaViewBase.DataContext as MediaViewModelBase : null;

        private Visual MediaVisual => _mediaVisual ??= AssociatedObject.FindVisualAncestor<CustomControls.TimelineMediaViewBase>();

        /// <summary>
        /// Non-null only when the thumb belongs to a transition. The logic then treats the drag and
        /// selection as a transition's rather than the media's.
        /// </summary>
        private TransitionViewModel TransitionDoingMove => AssociatedObject.DataContext as TransitionViewModel;

        private void AttachedElementDragStarted(object sender, DragStartedEventArgs e)
        {
            // A media visual that is not connected to a presentation source cannot report mouse
            // positions, so the drag is ignored.
            if (PresentationSource.FromVisual(MediaVisual) == null ||
                _timelineMediaMoverBehaviorLogic == null)
            {
                return;
            }

            // The host is found per drag, so moving the media view under a different marked host
            // is picked up on the next drag.
            _timelineHost = AssociatedObject.FindVisualAncestor<FrameworkElement>((x) => (bool)x.GetValue(IsTimelineHostProperty));

            // Both the thumb's start offsets and the mouse position inside the media visual are
            // passed on. The logic uses the first for media and the second for transitions.
            e.Handled = _timelineMediaMoverBehaviorLogic.HandleDragStarted(MediaBeingMoved, TransitionDoingMove, new Point(e.HorizontalOffset, e.VerticalOffset), MediaVisual.GetRelativeMousePosition());
        }

        private void AttachedElementDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_timelineMediaMoverBehaviorLogic == null)
            {
                return;
            }

            // Coordinates are relative to the marked timeline host, so the logic can turn X into
            // time and measure Y from the host's bottom.
            var timelineRelativeMousePosition = _timelineHost.GetRelativeMousePosition();

            e.Handled = _timelineMediaMoverBehaviorLogic.HandleDragDelta(MediaBeingMoved, TransitionDoingMove, timelineRelativeMousePosition, _timelineHost.ActualHeight);
        }

        private void AttachedElementDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_timelineMediaMoverBehaviorLogic == null)
            {
                return;
            }

            // Completion is forwarded even when no drag was started. This lets the logic handle
            // click selection and clean up snap and drop-zone state.
            e.Handled = _timelineMediaMoverBehaviorLogic.HandleDragCompleted(MediaBeingMoved, TransitionDoingMove);
        }

        #endregion

        #region Event handlers
        
        /// <summary>
        /// The thumb is loaded again after it is reattached. That is when an in-progress drag for
        /// the same media gets resumed.
        /// </summary>
        private void AttachedElementLoaded(object sender, EventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// When media is detached and reattached (to convert callouts into captions, for example), it will appear that the drag didn't continue. Simulate this by firing a new drag start.
        /// </summary>
        private void OnRestartDrag(object sender, EventArgs e)
        {
            // Thumb starts dragging on a left button down. Raising a synthetic one with timestamp
            // 0 on the thumb makes it begin a new drag.
            var mouseArgs = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
            mouseArgs.RoutedEvent = UIElement.MouseLeftButtonDownEvent;
            AssociatedObject.RaiseEvent(mouseArgs);
            // Capture sends later mouse moves to this thumb, so deltas keep arriving even though
            // the user never pressed the button on it.
            Mouse.Capture(AssociatedObject);
        }

        private void AttachedElementRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Ignored until the logic exists. The logic itself ignores transition thumbs.
            _timelineMediaMoverBehaviorLogic?.HandleRightButtonDown(MediaBeingMoved, TransitionDoingMove);
        }

        private void AttachedElementDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only sets a flag. The drag handlers check that flag until the next drag completion
            // clears it.
            _timelineMediaMoverBehaviorLogic?.HandleDoubleClick();
        }

        public static bool GetIsTimelineHost(DependencyObject d)
        {
            return (bool)d.GetValue(IsTimelineHostProperty);
        }

        public static void SetIsTimelineHost(DependencyObject d, bool value)
        {
            d.SetValue(IsTimelineHostProperty, value);
        }
        
        /// <summary>
        /// The static callback recovers the behavior instance from the sender.
        /// </summary>
        private static void OnDependencySet(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TimelineMediaMoverBehavior)sender).Initialize();
        }

        #endregion
    }
}
