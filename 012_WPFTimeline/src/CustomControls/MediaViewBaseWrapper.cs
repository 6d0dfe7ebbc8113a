/*
 * Fills its own Content with a TimelineMedia or TimelineGroup, chosen by the view-model type, by
 * posting the creation to the dispatcher instead of building it at once. When the control loads,
 * it subscribes to pixels-per-frame changes and calls ChangeMediaTemplate, and _loadType keeps the
 * content from being requested twice. Only one action is pending at a time: DispatchAction aborts
 * the previous one and stores the new one in _currentAction. Viewport-state changes and the end of
 * horizontal scrolling post the stored action again, so its priority is worked out anew. Unloading
 * aborts pending work and removes every subscription.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using WPFTimeline.Interfaces;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.CustomControls
{
    public class MediaViewBaseWrapper : TimelineMediaViewBase, ITimelineVirtualizedMedia
    {
        #region Dispatch Priority Constants
        private const DispatcherPriority BufferPriority = DispatcherPriority.ContextIdle;
        private const DispatcherPriority InsidePriority = DispatcherPriority.Background;
        public const DispatcherPriority VirtualPanelRealizationPriority = DispatcherPriority.Background;
        #endregion

        #region Private Members
        DispatcherPriority _dispatcherPriority;
        DispatcherOperation _dispatcherOperation;
        Action _currentAction;
        LoadType _loadType;
        bool _suppressNormalLoad;
        #endregion
        IPixelsPerFrameProvider _pixelsPerFrameProvider;
        /// <summary>
        /// Caches the provider only once it is found; while MediaVMBase or its provider is null,
        /// each access looks it up again.
        /// </summary>
        private IPixelsPerFrameProvider PixelsPerFrameProvider => _pixelsPerFrameProvider ?? (_pixelsPerFrameProvider = MediaVMBase?.PixelsPerFrameProvider);

        #region Viewport State and IsScrolling DependencyProperties & Callbacks
        /// <summary>
        /// Width limit in device-independent units: an Inside element 10 wide or narrower is still
        /// posted at ContextIdle.
        /// </summary>
        static int InsidePriorityMinWidth = 10;
        public MediaViewModelBase.ViewportState MediaViewportState
        {
            get { return (MediaViewModelBase.ViewportState)GetValue(MediaViewportStateProperty); }
            set { SetValue(MediaViewportStateProperty, value); }
        }

        public static readonly DependencyProperty MediaViewportStateProperty =
            DependencyProperty.Register("MediaViewportState", typeof(MediaViewModelBase.ViewportState), typeof(MediaViewBaseWrapper),
            new PropertyMetadata(MediaViewModelBase.ViewportState.Outside, OnMediaViewportStateChanged));

        static void OnMediaViewportStateChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == e.OldValue) return;

            (sender as MediaViewBaseWrapper).MediaViewportStateChanged((MediaViewModelBase.ViewportState)e.OldValue, (MediaViewModelBase.ViewportState)e.NewValue);
        }

        /// <summary>
        /// Posting again recomputes the priority: entering Inside raises the action to Background,
        /// and going from Inside to Buffer lowers it to ContextIdle. A move from Inside to Outside
        /// leaves the posted operation as it is.
        /// </summary>
        void MediaViewportStateChanged(MediaViewModelBase.ViewportState oldState, MediaViewModelBase.ViewportState newState)
        {
            //If we have an action pending and the ViewModel has entered Buffer or Inside immediately re-dispatch so that it runs
            if (_currentAction == null) return;
            var action = _currentAction;
            if ((oldState == MediaViewModelBase.ViewportState.Buffer || oldState == MediaViewModelBase.ViewportState.Outside) && newState == MediaViewModelBase.ViewportState.Inside)
            {
                DispatchAction(action);
            }
            else if (oldState == MediaViewModelBase.ViewportState.Inside && newState == MediaViewModelBase.ViewportState.Buffer)
            {
                DispatchAction(action);
            }
        }

        public bool IsScrollingHorizontally
        {
            get { return (bool)GetValue(IsScrollingHorizontallyProperty); }
            set { SetValue(IsScrollingHorizontallyProperty, value); }
        }

        public static readonly DependencyProperty IsScrollingHorizontallyProperty =
            DependencyProperty.Register("IsScrollingHorizontally", typeof(bool), typeof(MediaViewBaseWrapper),
            new PropertyMetadata(false, OnIsScrollingHorizontallyChanged));

        static void OnIsScrollingHorizontallyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == e.OldValue) return;

            (sender as MediaViewBaseWrapper).IsScrollingHorizontallyChanged((bool)e.NewValue);
        }

        /// <summary>
        /// Only the moment scrolling stops matters, and only when DeferredScrolling is on, because
        /// only then was the action held back without being posted.
        /// </summary>
        void IsScrollingHorizontallyChanged(bool newState)
        {
            //reschedule an action once scrolling stoped.
            if (_currentAction == null) return;
            if (newState || !DeferredScrolling) return;
            var action = _currentAction;
            DispatchAction(action);
        }

        public bool DeferredScrolling
        {
            get { return (bool)GetValue(DeferredScrollingProperty); }
            set { SetValue(DeferredScrollingProperty, value); }
        }

        public static readonly DependencyProperty DeferredScrollingProperty =
            DependencyProperty.Register("DeferredScrolling", typeof(bool), typeof(MediaViewBaseWrapper),
            new PropertyMetadata(false));
        #endregion
        #region Constructors
        public MediaViewBaseWrapper()
        {
            Loaded += MediaViewBaseWrapperLoaded;
            Unloaded += MediaViewBaseWrapperUnloaded;

            _loadType = LoadType.NotLoaded;
            _suppressNormalLoad = false;
        }
        #endregion

        #region WMT Template Management
        enum LoadType
        {
            NotLoaded,
            Normal
        }

        /// <summary>
        /// With no view model, nothing is subscribed and no content is requested.
        /// </summary>
        void MediaViewBaseWrapperLoaded(object sender, RoutedEventArgs e)
        {
            if (MediaVMBase == null) return;

            if (PixelsPerFrameProvider != null)
            {
                PixelsPerFrameProvider.PixelsPerFrameChanged += PixelsPerFrameChangedHandler;
            }

            ChangeMediaTemplate();
        }

        void MediaViewBaseWrapperUnloaded(object sender, RoutedEventArgs e)
        {
            Cleanup();
        }

        void PixelsPerFrameChangedHandler(object sender, EventArgs e)
        {
            if (MediaVMBase == null) return;

            ChangeMediaTemplate();
        }

        /// <summary>
        /// Normal unless loading is suppressed.
        /// </summary>
        LoadType GetLoadType()
        {
            if (_suppressNormalLoad)
            {
                return LoadType.NotLoaded;
            }

            return LoadType.Normal;
        }

        void ChangeMediaTemplate()
        {
            var newLoadType = GetLoadType();

            // After the first Normal request, later calls, such as pixels-per-frame changes, do
            // nothing.
            if (newLoadType == LoadType.NotLoaded || _loadType == newLoadType)
            {
                //do nothing if the new load type is NotLoaded or already matches to load type
                return;
            }

            if (newLoadType == LoadType.Normal)
            {
                LazyLoadNormalMedia();
            }

            // Set as soon as creation is requested, not when the dispatched action has actually
            // run.
            _loadType = newLoadType;
        }

        private void LazyLoadNormalMedia()
        {
            var vm = MediaVMBase;
            // For any other view-model type, nothing is dispatched, but _loadType still becomes
            // Normal.
            if (vm is MediaViewModel || vm is StitchedMediaViewModel)
            {
                Action lazyLoadMediaAction = () =>
                {
                    Content = new TimelineMedia();
                };
                DispatchAction(lazyLoadMediaAction);
            }
            else if (vm is GroupViewModel)
            {
                Action lazyLoadMediaAction = () =>
                {
                    Content = new TimelineGroup();
                };
                DispatchAction(lazyLoadMediaAction);
            }
        }
        #endregion

        #region Cleanup and Dispatcher Helpers
        /// <summary>
        /// Also removes the Loaded and Unloaded handlers, so this instance does not run its load
        /// logic again if it is loaded later.
        /// </summary>
        public void Cleanup()
        {
            CancelDispatcherOperation();

            Loaded -= MediaViewBaseWrapperLoaded;
            Unloaded -= MediaViewBaseWrapperUnloaded;

            if (PixelsPerFrameProvider != null)
            {
                PixelsPerFrameProvider.PixelsPerFrameChanged -= PixelsPerFrameChangedHandler;
            }
        }

        void CancelDispatcherOperation()
        {
            // Only a still-pending operation can be aborted; _currentAction is cleared in every
            // case.
            if (_dispatcherOperation != null && _dispatcherOperation.Status == DispatcherOperationStatus.Pending)
                _dispatcherOperation.Abort();

            _currentAction = null;
        }

        void DispatchAction(Action action)
        {
            CancelDispatcherOperation();
            _currentAction = action;

            // Example: an Inside element 200 wide gets Background; a Buffer element, or an Inside
            // element 8 wide, gets ContextIdle.
            _dispatcherPriority = MediaViewportState == MediaViewModelBase.ViewportState.Inside && RenderSize.Width > InsidePriorityMinWidth
                ? DispatcherPriority.Background
                : DispatcherPriority.ContextIdle;
            // While scrolling with deferral on, the action is stored but not posted;
            // IsScrollingHorizontallyChanged posts it once scrolling stops.
            if (DeferredScrolling && IsScrollingHorizontally)
                return;
            _dispatcherOperation = Dispatcher.BeginInvoke(_dispatcherPriority, action);
            _dispatcherOperation.Completed += DispatcherOperationCompleted;
        }

        /// <summary>
        /// Clearing _currentAction stops later viewport or scroll changes from running the finished
        /// action again.
        /// </summary>
        void DispatcherOperationCompleted(object sender, EventArgs e)
        {
            _currentAction = null;
            _dispatcherOperation.Completed -= DispatcherOperationCompleted;
        }
        #endregion
    }
}
