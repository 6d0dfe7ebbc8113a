/*
 * Virtualizes the view of one timeline media item. A behavior on a ContentControl forwards
 * viewport, scroll, selection and zoom changes into a TimelineMediaVirtualizingLogic, which
 * creates a TimelineMedia view only when the item is not hidden and is wide enough on screen or
 * selected. Loads are queued on the dispatcher at a priority set by viewport state and project
 * loading. Loaded views that leave range are only collapsed and parked in a list shared by all
 * instances; once it holds more than MaxExpiredMedias entries, the oldest are unloaded one per
 * background pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Interfaces;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors;

/// <summary>
/// Keeps per-item loading state and reaches its view only through IVirtualizationContainerProvider,
/// setting Content and ContentVisibility without knowing the control type.
/// </summary>
public class TimelineMediaVirtualizingLogic
{
    /// <summary>
    /// Minimum on-screen width in pixels, pixels per frame times duration, for the view to be
    /// wanted when the item is not selected.
    /// </summary>
    public static readonly int FullTemplateMinWidth = 10;
    public static readonly int MaxExpiredMedias = 50;
    /// <summary>
    /// Used for items whose viewport state is neither Hidden nor Visible, so their views load only
    /// when the application is idle.
    /// </summary>
    private static DispatcherPriority _bufferPriority = DispatcherPriority.ApplicationIdle;
    /// <summary>
    /// Static and shared by every instance, kept in the order items expired; the first entry is the
    /// oldest and is evicted next.
    /// </summary>
    private static List<TimelineMediaVirtualizingLogic> _expiredMedia = [];
    /// <summary>
    /// Non-null while an eviction pass is queued, so at most one pass is pending at a time.
    /// </summary>
    private static DispatcherOperation _removeExpiredMediaOperation;

    private readonly IVirtualizationContainerProvider _content;
    /// <summary>
    /// True from the moment a queued load sets Content until eviction clears it; collapsing alone
    /// leaves it true.
    /// </summary>
    private bool _isLoaded;
    private DispatcherOperation _dispatcherOperation;
    private IPixelsPerFrameProvider _pixelsPerFrameProvider;
    public MediaViewModelBase.ViewportState ViewportState { get; set; }

    public bool IsScrollingHorizontally { get; set; }
    public bool DeferredScrolling { get; set; }

    public long MediaDuration { get; set; }

    public bool IsMediaSelected { get; set; }

    public IPixelsPerFrameProvider PixelsPerFrameProvider
    {
        get
        {
            return _pixelsPerFrameProvider;
        }
        set
        {
            // Swapping providers moves the handler. WeakEventManager keeps the provider's event
            // from holding this logic alive, and setting null, as Cleanup does, only detaches.
            if (_pixelsPerFrameProvider != null)
            {
                WeakEventManager<IPixelsPerFrameProvider, EventArgs>.RemoveHandler(_pixelsPerFrameProvider, "PixelsPerFrameChanged",
                    PixelsPerFrameChanged);
            }

            _pixelsPerFrameProvider = value;
            if (_pixelsPerFrameProvider != null)
            {
                WeakEventManager<IPixelsPerFrameProvider, EventArgs>.AddHandler(
                    _pixelsPerFrameProvider, "PixelsPerFrameChanged", PixelsPerFrameChanged);
            }
        }
    }

    public IEditingStateSignaller EditingStateSignaller { get; set; }

    /// <summary>
    /// A zoom change alters the on-screen width, so loading and visibility are decided again.
    /// </summary>
    private void PixelsPerFrameChanged(object sender, EventArgs args)
    {
        UpdateContent();
    }

    public TimelineMediaVirtualizingLogic(IVirtualizationContainerProvider content)
    {
        _content = content;
        ViewportState = MediaViewModelBase.ViewportState.Hidden;
    }

    public void UpdateContent()
    {
        // At 0.5 pixels per frame and 30 frames the width is 15, at least FullTemplateMinWidth, so
        // the view is wanted. With no provider the width is 0, and only selection can keep the
        // view.
        double currentWidth = (PixelsPerFrameProvider?.PixelsPerFrame ?? 0) * MediaDuration;
        // A hidden item that is selected matches neither branch and keeps whatever state it has.
        if (ViewportState != MediaViewModelBase.ViewportState.Hidden &&
            (currentWidth >= FullTemplateMinWidth || IsMediaSelected))
        {
            if (!_isLoaded)
            {
                // only unload or load the content if the scrolling has ended and the zoom has completed
                if (!(DeferredScrolling && IsScrollingHorizontally))
                    QueueLoadContent();
                // Returns without showing anything; the queued load sets visibility when it runs.
                return;
            }

            _content.ContentVisibility = Visibility.Visible;

            // A view that comes back into range is shown again from its existing content and taken
            // off the eviction list, so it is not unloaded later.
            _expiredMedia.Remove(this);
        }
        else if (!IsMediaSelected)
        {
            // Only loaded views join the list, once each, and they keep their content, so a quick
            // return only flips visibility.
            if (_isLoaded && !_expiredMedia.Contains(this))
            {
                _expiredMedia.Add(this);
                RemoveExpiredContent();
            }

            // A load that has not run yet is aborted, so a view leaving range is not built
            // afterwards.
            CancelDispatcherOperation();
            _content.ContentVisibility = Visibility.Collapsed;
        }
    }

    private static void RemoveExpiredContent()
    {
        // Evicts only while the list holds more than MaxExpiredMedias items. With 53 entries,
        // three passes each unload the oldest, and the recursion after the third sees 50 and
        // stops.
        if (_expiredMedia.Count <= MaxExpiredMedias || _removeExpiredMediaOperation != null)
        {
            return;
        }

        // remove the oldest media
        _removeExpiredMediaOperation = Dispatcher.CurrentDispatcher.BeginInvoke(() =>
        {
            if (_expiredMedia.Any())
            {
                var logic = _expiredMedia.First();
                // Collapses the view, drops its content and clears _isLoaded, so the next
                // UpdateContent that wants this item queues a fresh GetView.
                logic._content.ContentVisibility = Visibility.Collapsed;
                logic._content.Content = null;
                logic._isLoaded = false;
                _expiredMedia.Remove(logic);
            }

            // Cleared before the recursive call so that call can queue the next pass.
            _removeExpiredMediaOperation = null;

            // remove the next one
            RemoveExpiredContent();
        }, DispatcherPriority.Background);
    }

    private void QueueLoadContent()
    {
        if (_isLoaded)
        {
            return;
        }

        CancelDispatcherOperation();
        
        // Visible items load at Input priority while a project is loading and at Background
        // otherwise; other non-hidden states use _bufferPriority.
        DispatcherPriority priority = EditingStateSignaller.IsProjectLoading
            ? DispatcherPriority.Input
            : DispatcherPriority.Background;
        _dispatcherOperation = Dispatcher.CurrentDispatcher.BeginInvoke(() =>
        {
            _content.Content = _content.GetView();
            _content.ContentVisibility = Visibility.Visible;
            _isLoaded = true;
            _dispatcherOperation = null;
        }, ViewportState == MediaViewModelBase.ViewportState.Visible
                ? priority
                : _bufferPriority);
    }

    private void CancelDispatcherOperation()
    {
        if (_dispatcherOperation != null &&
            _dispatcherOperation.Status == DispatcherOperationStatus.Pending)
        {
            _dispatcherOperation.Abort();
            _dispatcherOperation = null;
        }
    }

    public void Cleanup()
    {
        // Leaves _isLoaded and Content as they are. Clearing PixelsPerFrameProvider detaches the
        // zoom handler and lets OnLoaded wire this logic again if the control loads again.
        CancelDispatcherOperation();
        // Removes only this instance from the shared list, since it is static.
        _expiredMedia.Remove(this);
        PixelsPerFrameProvider = null;
    }
}

/// <summary>
/// Hosts the logic on a ContentControl. Its dependency properties copy each change into the logic,
/// and the control itself is the container whose Content and Visibility the logic sets.
/// </summary>
public class VirtualizingTimelineMediaViewBehavior : Behavior<ContentControl>, IVirtualizationContainerProvider
{
    #region Constructor 

    public static readonly DependencyProperty MediaViewportStateProperty =
        DependencyProperty.Register("MediaViewportState", typeof(MediaViewModelBase.ViewportState),
            typeof(VirtualizingTimelineMediaViewBehavior),
            new PropertyMetadata(MediaViewModelBase.ViewportState.Hidden, OnMediaViewportStateChanged));


    public static readonly DependencyProperty IsScrollingHorizontallyProperty =
        DependencyProperty.Register("IsScrollingHorizontally", typeof(bool),
            typeof(VirtualizingTimelineMediaViewBehavior), new PropertyMetadata(false, OnIsScrollingHorizontallyChanged));

    public static readonly DependencyProperty DeferredScrollingProperty =
        DependencyProperty.Register("DeferredScrolling", typeof(bool),
            typeof(VirtualizingTimelineMediaViewBehavior), new PropertyMetadata(false, OnDeferredScrollingChanged));


    public static readonly DependencyProperty MediaVMProperty =
        DependencyProperty.Register("MediaVM", typeof(MediaViewModelBase),
            typeof(VirtualizingTimelineMediaViewBehavior), new PropertyMetadata(null, OnMediaVMChanged));


    public static readonly DependencyProperty MediaDurationProperty =
        DependencyProperty.Register("MediaDuration", typeof(long),
            typeof(VirtualizingTimelineMediaViewBehavior), new PropertyMetadata(0L, OnMediaDurationChanged));

    public static readonly DependencyProperty IsMediaSelectedProperty =
        DependencyProperty.Register("IsMediaSelected", typeof(bool),
            typeof(VirtualizingTimelineMediaViewBehavior), new PropertyMetadata(false, OnIsMediaSelectedChanged));

    private TimelineMediaVirtualizingLogic _logic;

    #endregion

    #region Properties 

    public MediaViewModelBase.ViewportState MediaViewportState
    {
        get
        {
            return (MediaViewModelBase.ViewportState)GetValue(MediaViewportStateProperty);
        }
        set
        {
            SetValue(MediaViewportStateProperty, value);
        }
    }

    private static void OnMediaViewportStateChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        VirtualizingTimelineMediaViewBehavior behavior = sender as VirtualizingTimelineMediaViewBehavior;
        TimelineMediaVirtualizingLogic logic = behavior?._logic;
        // Changes that arrive before OnAttached has created the logic are dropped; the logic
        // starts from its own defaults.
        if (logic == null)
        {
            return;
        }

        logic.ViewportState = (MediaViewModelBase.ViewportState)e.NewValue;
        logic.UpdateContent();
    }

    public bool IsScrollingHorizontally
    {
        get
        {
            return (bool)GetValue(IsScrollingHorizontallyProperty);
        }
        set
        {
            SetValue(IsScrollingHorizontallyProperty, value);
        }
    }

    private static void OnIsScrollingHorizontallyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        VirtualizingTimelineMediaViewBehavior behavior = sender as VirtualizingTimelineMediaViewBehavior;
        TimelineMediaVirtualizingLogic logic = behavior?._logic;
        if (logic == null)
        {
            return;
        }

        logic.IsScrollingHorizontally = (bool)e.NewValue;
        logic.UpdateContent();
    }

    public bool DeferredScrolling
    {
        get
        {
            return (bool)GetValue(DeferredScrollingProperty);
        }
        set
        {
            SetValue(DeferredScrollingProperty, value);
        }
    }

    private static void OnDeferredScrollingChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        VirtualizingTimelineMediaViewBehavior behavior = sender as VirtualizingTimelineMediaViewBehavior;
        TimelineMediaVirtualizingLogic logic = behavior?._logic;
        if (logic == null)
        {
            return;
        }

        logic.DeferredScrolling = (bool)e.NewValue;
        logic.UpdateContent();
    }


    public MediaViewModelBase MediaVM
    {
        get
        {
            return (MediaViewModelBase)GetValue(MediaVMProperty);
        }
        set
        {
            SetValue(MediaVMProperty, value);
        }
    }

    public long MediaDuration
    {
        get
        {
            return (long)GetValue(MediaDurationProperty);
        }
        set
        {
            SetValue(MediaDurationProperty, value);
        }
    }

    private static void OnMediaDurationChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        VirtualizingTimelineMediaViewBehavior behavior = sender as VirtualizingTimelineMediaViewBehavior;
        TimelineMediaVirtualizingLogic logic = behavior?._logic;
        if (logic == null)
        {
            return;
        }

        // Only stores the duration; the new width takes effect on the next UpdateContent, such as
        // after a zoom or a viewport change.
        logic.MediaDuration = (long)e.NewValue;
    }

    private static void OnMediaVMChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        VirtualizingTimelineMediaViewBehavior behavior = sender as VirtualizingTimelineMediaViewBehavior;
        // A new view model supplies the zoom provider and the editing-state signaller, then
        // content is decided again; a null view model leaves the old ones in place.
        if (e.NewValue != null && behavior?._logic != null)
        {
            MediaViewModelBase viewModel = (MediaViewModelBase)e.NewValue;
            behavior._logic.PixelsPerFrameProvider = viewModel.PixelsPerFrameProvider;
            behavior._logic.EditingStateSignaller = viewModel.EditingStateSignaller;
            behavior._logic.UpdateContent();
        }
    }

    public bool IsMediaSelected
    {
        get
        {
            return (bool)GetValue(IsMediaSelectedProperty);
        }
        set
        {
            SetValue(IsMediaSelectedProperty, value);
        }
    }

    private static void OnIsMediaSelectedChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        VirtualizingTimelineMediaViewBehavior behavior = sender as VirtualizingTimelineMediaViewBehavior;
        TimelineMediaVirtualizingLogic logic = behavior?._logic;
        if (logic == null)
        {
            return;
        }

        logic.IsMediaSelected = (bool)e.NewValue;
        logic.UpdateContent();
    }

    #endregion

    #region Methods 

    protected override void OnAttached()
    {
        _logic = new TimelineMediaVirtualizingLogic(this);
        AssociatedObject.Loaded += OnLoaded;
        AssociatedObject.Unloaded += OnUnloaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Wires the logic only when it has no zoom provider, which is the first load or a load
        // after Cleanup cleared it.
        if (_logic.PixelsPerFrameProvider == null)
        {
            _logic.PixelsPerFrameProvider = MediaVM?.PixelsPerFrameProvider;
            _logic.EditingStateSignaller = MediaVM?.EditingStateSignaller;
            _logic.UpdateContent();
        }
    }

    #endregion

    #region Event Handling 

    private void OnUnloaded(object sender, EventArgs args)
    {
        _logic?.Cleanup();
    }

    #endregion

    #region IVirtualizationContainerProvider Implementation 

    /// <summary>
    /// Each call creates a new TimelineMedia; the logic calls this for every load, including loads
    /// after an eviction.
    /// </summary>
    public object GetView()
    {
        return new TimelineMedia();
    }

    public object Content
    {
        get
        {
            return AssociatedObject?.Content;
        }
        set
        {
            AssociatedObject.Content = value;
        }
    }

    public Visibility ContentVisibility
    {
        get
        {
            // Reports Collapsed when the behavior is not attached to a control.
            return AssociatedObject?.Visibility ?? Visibility.Collapsed;
        }
        set
        {
            AssociatedObject.Visibility = value;
        }
    }

    #endregion
}
