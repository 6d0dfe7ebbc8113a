/*
 * Drives rubber-band selection of timeline media. Setting SelectionIsOpen to true calls
 * StartSelection, which clears or keeps the current selection and snapshots the media wrappers
 * under the active media host. While dragging, rectangle size changes and scroll changes call
 * ChangeSelectionArea. That method intersects each wrapper's bounds with the Selection rectangle
 * and selects or deselects media in both the view model and the manager. Setting SelectionIsOpen
 * to false stops updates. The Loaded handler must run before scroll events are observed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Views;
using WPFCommonFiles.Input;
using WPFTimeline.Helpers;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for MultiSelectRectangle.xaml
/// </summary>
public partial class MultiSelectRectangle : Canvas
{
    public static readonly DependencyProperty MultiSelectRectangleManagerProperty =
        DependencyProperty.Register(nameof(MultiSelectRectangleManager), typeof(MultiSelectRectangleManager),
            typeof(MultiSelectRectangle), new PropertyMetadata(default(MultiSelectRectangleManager)));

    public static readonly DependencyProperty TimelineContentContainerProperty =
        DependencyProperty.Register(nameof(TimelineContentContainer), typeof(FrameworkElement), typeof(MultiSelectRectangle),
            new PropertyMetadata(default(FrameworkElement)));

    public static readonly DependencyProperty TimelineTabContainerViewModelProperty =
        DependencyProperty.Register(nameof(TimelineTabContainerViewModel), typeof(ITimelineTabContainerViewModel),
            typeof(MultiSelectRectangle), new PropertyMetadata(default(ITimelineTabContainerViewModel)));

    /// <summary>
    /// This property's callback starts and ends the whole selection gesture.
    /// </summary>
    public static readonly DependencyProperty SelectionIsOpenProperty =
        DependencyProperty.Register(nameof(SelectionIsOpen), typeof(bool), typeof(MultiSelectRectangle),
            new PropertyMetadata(default(bool), OnSelectionIsOpenChanged));

    /// <summary>
    /// The four Selection values form a rectangle in TimelineContentContainer's coordinates,
    /// because element bounds are measured against that container.
    /// </summary>
    public static readonly DependencyProperty SelectionTopProperty =
        DependencyProperty.Register(nameof(SelectionTop), typeof(double), typeof(MultiSelectRectangle), new PropertyMetadata(default(double)));

    public static readonly DependencyProperty SelectionLeftProperty =
        DependencyProperty.Register(nameof(SelectionLeft), typeof(double), typeof(MultiSelectRectangle), new PropertyMetadata(default(double)));

    public static readonly DependencyProperty SelectionWidthProperty =
        DependencyProperty.Register(nameof(SelectionWidth), typeof(double), typeof(MultiSelectRectangle), new PropertyMetadata(default(double)));

    public static readonly DependencyProperty SelectionHeightProperty =
        DependencyProperty.Register(nameof(SelectionHeight), typeof(double), typeof(MultiSelectRectangle), new PropertyMetadata(default(double)));

    #region Variables

    /// <summary>
    /// True only between StartSelection and EndSelection; it gates ChangeSelectionArea and the
    /// scroll refresh.
    /// </summary>
    private bool _dragging = false;

    /// <summary>
    /// Set when the multiple-selection key is held at start, so media that were already selected
    /// are kept while the rectangle moves.
    /// </summary>
    private bool _additiveDragging = false;

    /// <summary>
    /// Wrappers found in the visual tree at the start of the drag; this list is looked up again on
    /// each scroll while dragging, because the wrappers found can change.
    /// </summary>
    private IEnumerable<TimelineVirtualizingMediaWrapper> _timelineMedia;

    /// <summary>
    /// Assigned only on the additive path and read only when _additiveDragging is true.
    /// </summary>
    private List<ObjectId> _previouslySelectedMedia;

    private Timeline _timeline;

    private TimelineElementFinder _timelineElementFinder;
    #endregion

    #region Primary Properties

    public MultiSelectRectangleManager MultiSelectRectangleManager
    {
        get { return (MultiSelectRectangleManager)GetValue(MultiSelectRectangleManagerProperty); }
        set { SetValue(MultiSelectRectangleManagerProperty, value); }
    }

    public FrameworkElement TimelineContentContainer
    {
        get { return (FrameworkElement)GetValue(TimelineContentContainerProperty); }
        set { SetValue(TimelineContentContainerProperty, value); }
    }

    public ITimelineTabContainerViewModel TimelineTabContainerViewModel
    {
        get { return (ITimelineTabContainerViewModel)GetValue(TimelineTabContainerViewModelProperty); }
        set { SetValue(TimelineTabContainerViewModelProperty, value); }
    }

    public bool SelectionIsOpen
    {
        get { return (bool)GetValue(SelectionIsOpenProperty); }
        set { SetValue(SelectionIsOpenProperty, value); }
    }

    /// <summary>
    /// Handles both values: true begins a selection and false ends it.
    /// </summary>
    private static void OnSelectionIsOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var instance = sender as MultiSelectRectangle;
        if ((bool)e.NewValue)
        {
            instance.StartSelection();
        }
        else
        {
            instance.EndSelection();
        }
    }

    public double SelectionTop
    {
        get { return (double)GetValue(SelectionTopProperty); }
        set { SetValue(SelectionTopProperty, value); }
    }

    public double SelectionLeft
    {
        get { return (double)GetValue(SelectionLeftProperty); }
        set { SetValue(SelectionLeftProperty, value); }
    }

    public double SelectionWidth
    {
        get { return (double)GetValue(SelectionWidthProperty); }
        set { SetValue(SelectionWidthProperty, value); }
    }

    public double SelectionHeight
    {
        get { return (double)GetValue(SelectionHeightProperty); }
        set { SetValue(SelectionHeightProperty, value); }
    }
    #endregion

    #region Event Listeners

    public MultiSelectRectangle()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Setup when loaded for reliable visual tree access.
    /// </summary>
    private void MultiSelectRectangle_OnLoaded(object sender, RoutedEventArgs e)
    {
        // Skips the visual-tree lookups in the designer.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        // A Timeline ancestor is required; without one, the subscription below throws.
        _timeline = VisualTree.Instance.FindVisualAncestor<Timeline>(this);
        _timelineElementFinder = new TimelineElementFinder(VisualTree.Instance);

        _timeline.mediaScrollViewer.ScrollChanged += (_, __) =>
        {
            if (_dragging)
            {
                _timelineMedia = FindActiveMedia();
                ChangeSelectionArea();
            }
        };
        // multiSelectRect's size changes as the user drags, and each change reruns the hit test.
        multiSelectRect.SizeChanged += (_, __) => { ChangeSelectionArea(); };
    }
    #endregion

    #region Functions

    private void StartSelection()
    {
        // Without both values no drag starts, so _dragging stays false and later updates do
        // nothing.
        if (MultiSelectRectangleManager == null || TimelineContentContainer == null)
        {
            return;
        }

        _dragging = true;

        if (KeyboardUtil.IsMultipleSelectionKeyDown())
        {
            _additiveDragging = true;
            // The selection is captured before the clear, which keeps only text clips, and its
            // media are selected again after it, so those items survive deselection.
            _previouslySelectedMedia = MultiSelectRectangleManager.GetSelectedMedia();
            // Only text clips stay selected through this clear, so the earlier media are selected
            // again right after.
            MultiSelectRectangleManager.ClearSelection(ClearSelectionFlags.SkipTextClips);
            _previouslySelectedMedia.ForEach(mediaId => MultiSelectRectangleManager.SetIsMediaSelected(mediaId, true, true));
        }
        else
        {
            _additiveDragging = false;
            MultiSelectRectangleManager.ClearSelection(ClearSelectionFlags.None);
        }

        // Takes the wrapper snapshot after the selection is reset, so the first update tests
        // against the current state.
        _timelineMedia = FindActiveMedia();
    }

    private IEnumerable<TimelineVirtualizingMediaWrapper> FindActiveMedia()
    {
        // Restricts the search to containers whose DataContext is the active media host, so media
        // in other tabs are never selected.
        IMediaHost openMediaHost = TimelineTabContainerViewModel.ActiveMediaHost;

        var mediaContainers =
            TimelineContentContainer.FindChildInVisualTree<TimelineMediaContainer>(obj =>
                (obj as FrameworkElement).DataContext == openMediaHost);

        // Returns an empty sequence when no container matches, which keeps the foreach in
        // ChangeSelectionArea safe.
        if (mediaContainers == null)
        {
            return Enumerable.Empty<TimelineVirtualizingMediaWrapper>();
        }

        return _timelineElementFinder.FindMediaElements(mediaContainers);
    }

    /// <summary>
    /// Locked or invisible media never qualify. Any overlap counts; the element need not be fully
    /// inside.
    /// </summary>
    private bool IsElementInSelectionRegion(in Rect selectionRegion, TimelineVirtualizingMediaWrapper timelineElement)
    {
        var vm = (MediaViewModelBase)timelineElement.DataContext;
        if (vm.IsLocked || vm.IsInvisible)
        {
            return false;
        }

        var elementBounds = timelineElement.GetBounds(TimelineContentContainer);

        return elementBounds.IntersectsWith(selectionRegion);
    }

    /// <summary>
    /// Determines all media visible within the selection rectangle. This includes regions that are completely within
    /// the selection rectangle or regions overlapping the selection rectangle.
    /// </summary>
    private void ChangeSelectionArea()
    {
        if (MultiSelectRectangleManager == null || TimelineContentContainer == null || !_dragging)
        {
            return;
        }

        // Raised on every pass, before any item changes, even when nothing ends up changing.
        MultiSelectRectangleManager.TriggerSelectionChanged();

        // With Left 10, Top 20, Width 100 and Height 30, the region spans x 10 to 110 and y 20 to
        // 50. An element spanning x 105 to 200 overlaps it, so it is selected.
        var selectionRegion = new Rect(SelectionLeft, SelectionTop, SelectionWidth, SelectionHeight);

        foreach (var wrapper in _timelineMedia)
        {
            // Wrappers whose DataContext is not media are skipped, so they are neither selected
            // nor deselected.
            if (wrapper.DataContext is not MediaViewModelBase mvm)
            {
                continue;
            }

            if (IsElementInSelectionRegion(in selectionRegion, wrapper))
            {
                SelectMedia(mvm);
            }
            else
            {
                DeselectMedia(mvm);
            }
        }
    }

    private void SelectMedia(MediaViewModelBase media)
    {
        // The guard stops repeated size changes from adding the same media to the manager again.
        if (!media.IsSelected)
        {
            media.IsSelected = true;
            MultiSelectRectangleManager.AddMediaForSelection(media.MediaId, true, true);
        }
    }

    private void DeselectMedia(MediaViewModelBase media)
    {
        // Keeps media that were selected before an additive drag, even after the rectangle leaves
        // them.
        if (_additiveDragging && _previouslySelectedMedia.Contains(media.MediaId))
        {
            // Handles the case when a previously selected region
            // becomes deselected when moving the multi-select
            return;
        }

        if (media.IsSelected)
        {
            media.IsSelected = false;
            MultiSelectRectangleManager.RemoveMediaForSelection(media.MediaId);
        }
    }

    /// <summary>
    /// Clears the snapshot and stops updates; media selected during the drag stay selected.
    /// </summary>
    private void EndSelection()
    {
        if (MultiSelectRectangleManager == null || TimelineContentContainer == null)
        {
            return;
        }

        _dragging = false;
        _timelineMedia = Enumerable.Empty<TimelineVirtualizingMediaWrapper>();
    }
    #endregion
}
