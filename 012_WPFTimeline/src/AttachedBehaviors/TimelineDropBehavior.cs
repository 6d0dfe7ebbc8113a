/*
 * Handles drag-and-drop onto the timeline element for two kinds of drag: Windows Explorer file
 * drops and string-payload drags from the editor's own bins (media, asset, callout, dynamic
 * caption, asset service, team library). For an editor drag, DragEnter creates the media (or a
 * placeholder) on the track under the mouse straight away. DragOver then finds the new media
 * element's Thumb and raises synthetic DragStarted and DragDelta events on it, so the element's
 * own drag handling moves it with the mouse. Drop finishes that synthetic drag, re-enables
 * replacement drop zones, records analytics and scrolls to the media; DragLeave removes what was
 * created. The handlers share _ObjectAddedIds, _MediaElementDragId, the thumb and its started
 * flag, which ResetDragState clears. Work after a drop is queued while DragState reports a media
 * replacement, and runs when that ends.
 */
using InteropDependencies;
using CreatedObjectIds = WPFCommonFiles.DataTypes.CreatedObjectIds;
using InteropDependencies.Analytics;
using InteropDependencies.AssetLibrary;
using InteropDependencies.AssetService;
using InteropDependencies.Media;
using Microsoft.Xaml.Behaviors;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library.CloudTeamLibrary;
using WPFCommonFiles.MediaBin;
using WPFCommonViewModel;
using WPFSharedFiles.Paths;
using WPFTimeline.DynamicCaption;
using WPFTimeline.Interfaces;
using WPFTimeline.TimelineUI;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.AttachedBehaviors
{
	public partial class TimelineDropBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Dependency properties let the hosting XAML bind the analytics tracker, importer, path
		/// helper, tab container view model and event aggregator into the behavior; all default to
		/// null until bound.
		/// </summary>
		public static readonly DependencyProperty EditingAnalyticsEventTrackerProperty = DependencyProperty.Register("EditingAnalyticsEventTracker", typeof(IEditingAnalyticsEventTracker), typeof(TimelineDropBehavior), new PropertyMetadata(null));
		public static readonly DependencyProperty MediaImporterProperty = DependencyProperty.Register("MediaImporter", typeof(IMediaImporter), typeof(TimelineDropBehavior));
		public static readonly DependencyProperty PathHelperProperty = DependencyProperty.Register("PathHelper", typeof(IPathHelper), typeof(TimelineDropBehavior));
		public static readonly DependencyProperty TimelineTabContainerViewModelProperty = DependencyProperty.Register("TimelineTabContainerViewModel", typeof(ITimelineTabContainerViewModel), typeof(TimelineDropBehavior), new PropertyMetadata(null));
		public static readonly DependencyProperty EventAggregatorProperty = DependencyProperty.Register("EventAggregator", typeof(EventAggregator), typeof(TimelineDropBehavior), new PropertyMetadata(null));

		/// <summary>
		/// Cached Timeline ancestor, filled on first use by TimelineVisual.
		/// </summary>
		private Timeline _timelineVisual;
		/// <summary>
		/// Thumb of the media element created by the current drag. FindDraggableMediaElement sets
		/// it, the Raise* methods send synthetic drag events to it, and ResetDragState clears it.
		/// </summary>
		private Thumb _MediaElementDragThumb;
		/// <summary>
		/// Set only when the thumb marks the synthetic DragStarted as handled; DragDelta forwarding
		/// and temporary track marking depend on it.
		/// </summary>
		private bool _MediaElementDragStarted;
		private bool _IsValidExplorerDragToTimeline;
		/// <summary>
		/// Ids of the media and tracks created by the current drag. Each add call replaces it; a
		/// full reset clears it, and cleanup, drop-zone updates and analytics read it.
		/// </summary>
		private CreatedObjectIds _ObjectAddedIds = new CreatedObjectIds();
		/// <summary>
		/// -1 means no media has been created yet. DragOver treats any id below 1 as not yet added,
		/// and the drop handlers act only on ids above 0.
		/// </summary>
		private ObjectId _MediaElementDragId = (ObjectId)(-1);
		/// <summary>
		/// File paths from an Explorer drag that Explorer_Drop imports; Explorer_DragLeave empties
		/// the list.
		/// </summary>
		private List<string> _ValidMediaFilesFromExplorer = new List<string>();

		public IEditingAnalyticsEventTracker EditingAnalyticsEventTracker
		{
			get => (IEditingAnalyticsEventTracker)base.GetValue(EditingAnalyticsEventTrackerProperty);
			set => base.SetValue(EditingAnalyticsEventTrackerProperty, value);
		}
		public IMediaImporter MediaImporter
		{
			get => (IMediaImporter)base.GetValue(MediaImporterProperty);
			set => base.SetValue(MediaImporterProperty, value);
		}
		public IPathHelper PathHelper
		{
			get => (IPathHelper)base.GetValue(PathHelperProperty);
			set => base.SetValue(PathHelperProperty, value);
		}
		public ITimelineTabContainerViewModel TimelineTabContainerViewModel
		{
			get => (ITimelineTabContainerViewModel)base.GetValue(TimelineTabContainerViewModelProperty);
			set => base.SetValue(TimelineTabContainerViewModelProperty, value);
		}
		public EventAggregator EventAggregator
		{
			get => (EventAggregator)base.GetValue(EventAggregatorProperty);
			set => base.SetValue(EventAggregatorProperty, value);
		}
		/// <summary>
		/// DataContext may not be set at attach time, so the DragState subscription waits for
		/// OnDataContextChanged.
		/// </summary>
		protected override void OnAttached()
		{
			base.AssociatedObject.DragLeave += new DragEventHandler(this.DragLeave);
			base.AssociatedObject.DragEnter += new DragEventHandler(this.DragEnter);
			base.AssociatedObject.Drop += new DragEventHandler(this.Drop);
			base.AssociatedObject.DragOver += new DragEventHandler(this.DragOver);
			base.AssociatedObject.DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// DragState comes from the view model, so the subscription waits for the first non-null
		/// DataContext. The handler then unsubscribes itself, so IsReplacingMediaChanged is hooked
		/// only once.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue != null)
			{
				DragState.IsReplacingMediaChanged += OnDragStateIsReplacingMediaChanged;
				base.AssociatedObject.DataContextChanged -= OnDataContextChanged;
			}
		}

		/// <summary>
		/// Runs when replacement mode turns off. It plays the actions that drop handlers queued,
		/// then publishes the caption-changed event that Drop skipped while replacing.
		/// </summary>
		private void OnDragStateIsReplacingMediaChanged(object? sender, EventArgs e)
		{
			if (DragState.IsReplacingMedia)
				return;

			foreach (Action action in _postDragReplaceActions)
				action.Invoke();

			// Clearing ensures each queued action runs only once.
			_postDragReplaceActions.Clear();
			EventAggregator.GetEvent<DynamicCaptionTimelineChangedEvent>().Publish();
		}

		/// <summary>
		/// Walks up the visual tree only the first time and reuses the result afterwards.
		/// </summary>
		private Timeline TimelineVisual
		{
			get
			{
				if (_timelineVisual is null)
				{
					_timelineVisual = base.AssociatedObject.FindVisualAncestor<Timeline>();
				}
				return _timelineVisual;
			}
		}

		/// <summary>
		/// Returns null when the DataContext is not a TimelineViewModel. The provider properties
		/// below read through it; the ones using ?. return null in that case.
		/// </summary>
		protected TimelineViewModel TimelineVM
		{
			get => base.AssociatedObject.DataContext as TimelineViewModel;
		}

		protected IPixelsPerFrameProvider PixelsPerFrameProvider
		{
			get => TimelineVM.PixelsPerFrameProvider;
		}

		protected IViewportInfoProvider ViewportInfoProvider
		{
			get => TimelineVM.ViewportInfoProvider;
		}

		protected IMediaDragger MediaDragger
		{
			get => TimelineVM?.MediaDragger;
		}

		protected IGhostTransitionManager GhostTransitionManager
		{
			get => TimelineVM?.GhostTransitionManager;
		}

		protected IMediaManager MediaManager
		{
			get => TimelineVM?.MediaManager;
		}

		protected IMediaProvider MediaProvider
		{
			get => TimelineVM?.MediaProvider;
		}

		protected ITrackProvider TrackProvider
		{
			get => TimelineVM?.TrackProvider;
		}

		protected IDragState DragState
		{
			get => TimelineVM?.DragState;
		}
		protected IAssetServiceImporter AssetServiceImporter
		{
			get => TimelineVM?.AssetServiceImporter;
		}

		protected WPFCommonFiles.Interfaces.IDynamicCaptionGate _dynamicCaptionGate
		{
			get => TimelineVM?.DynamicCaptionGate;
		}

		/// <summary>
		/// Actions queued by the drop handlers while DragState.IsReplacingMedia is true.
		/// OnDragStateIsReplacingMediaChanged runs them in insertion order and then clears the
		/// list.
		/// </summary>
		private List<Action> _postDragReplaceActions = [];

		private ITeamLibraryManager _teamLibraryManager
		{
			get => TimelineVM?.TeamLibraryManager;
		}

		/// <summary>
		/// Requires MediaImporter to be bound; the check is left entirely to its CanImportFile.
		/// </summary>
		private bool IsImportableFile(string filePath)
		{
			return MediaImporter.CanImportFile(filePath);
		}

		/// <summary>
		/// Returns true if the relevant drag format is found
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool IsValidEditorDrag(DragEventArgs e)
        {
            // A missing or empty string payload rejects the drag. Otherwise the payload is
            // deserialized and only the six editor sources listed below are accepted.
            string dragData = e.Data.GetData(DataFormats.StringFormat) as string;
            if (String.IsNullOrEmpty(dragData))
                return false;

            DragDataInfo dragDataInfo = new DragDataSerializer().Deserialize(dragData);
            return dragDataInfo.DragSource == DragSource.MediaBin ||
                dragDataInfo.DragSource == DragSource.AssetBin ||
                dragDataInfo.DragSource == DragSource.CalloutMediaBin ||
				dragDataInfo.DragSource == DragSource.AssetServiceBin ||
				dragDataInfo.DragSource == DragSource.DynamicCaption ||
                dragDataInfo.DragSource == DragSource.TeamLibrary;
		}

        /// <summary>
        /// Converts the mouse x position into a timeline time. Example: mouse at x=500 with a
        /// 200-pixel track header gives 300 pixels into the visible area. If the viewport starts at
        /// a frame that FramesToPixels maps to 1000 pixels, 1300 pixels are converted to time
        /// units.
        /// </summary>
        private long GetInitialDropPosition()
        {
            Point mousePosition = TimelineVisual.GetRelativeMousePosition();
            double trackHeaderWidth = TimelineVM.TrackHeaderWidth.Value;
            double initialDropPosition = mousePosition.X - trackHeaderWidth;

            double scrolledPixelsPerFrame =
                PixelsPerFrameProvider.FramesToPixels(
                    ViewportInfoProvider.ViewportStartFrame);

            return PixelsPerFrameProvider.PixelsToTimeUnits(initialDropPosition + scrolledPixelsPerFrame);
        }

		/// <summary>
		/// Picks the target track. The default is the editable track with the highest TrackIndex,
		/// or the highest-index track if none is editable. The track under the mouse replaces the
		/// default only when the track and label panels have matching item counts.
		/// </summary>
		private ITrackViewModel GetTrackVMForAdd()
		{
			IMediaHost openMediaHost = TimelineTabContainerViewModel.ActiveMediaHost;
			// Only visuals whose DataContext is the active media host are searched, so hit-testing
			// uses the open tab's tracks and labels.
			TimelineTracksContainer timelineTracks = TimelineVisual.timelineContentContainer.FindChildInVisualTree<TimelineTracksContainer>(obj => (obj as FrameworkElement).DataContext == openMediaHost);
			ItemsControl timelineTrackLabels = TimelineVisual.trackLabelContainer.FindChildInVisualTree<ItemsControl>(obj => (obj as FrameworkElement).DataContext == openMediaHost);
			IEnumerable<ITrackViewModel> editableTracksReversed = openMediaHost.Tracks.OrderByDescending(track => track.TrackIndex);
			ITrackViewModel defaultTrack = editableTracksReversed.FirstOrDefault(t => !t.IsNotEditable);
			if (defaultTrack is null)
			{
				// The host needs at least one track here; First throws on an empty sequence.
				defaultTrack = editableTracksReversed.First();
			}

			// GetTrackVMFromMousePos pairs track and label containers by index, which only works
			// when both lists are the same length.
			if (timelineTracks.Items.Count != timelineTrackLabels.Items.Count)
			{
				return defaultTrack;
			}
			return GetTrackVMFromMousePos(timelineTracks, timelineTrackLabels, defaultTrack);
		}

		/// <summary>
		/// Walks the tracks by index; the mouse over either the track body or its label at that
		/// index counts as a hit. Containers not yet generated are skipped. A hit on a track that
		/// is not editable, or not a TrackViewModel, stops the search and returns the fallback.
		/// </summary>
		private ITrackViewModel GetTrackVMFromMousePos(ItemsControl timelineTracks, ItemsControl timelineTrackLabels, ITrackViewModel fallbackTrack)
		{
			for (int i = 0; i < timelineTracks.Items.Count; i++)
			{
				if (timelineTracks.ItemContainerGenerator.ContainerFromIndex(i) is FrameworkElement timelineTrack &&
					timelineTrackLabels.ItemContainerGenerator.ContainerFromIndex(i) is FrameworkElement trackLabel)
				{
					Rect timelineTrackBounds = VisualTreeHelper.GetDescendantBounds(timelineTrack);
					Rect trackLabelBounds = VisualTreeHelper.GetDescendantBounds(trackLabel);

					Point mouseRelativeToTimelineTrack = timelineTrack.GetRelativeMousePosition();
					Point mouseRelativeToTrackLabel = trackLabel.GetRelativeMousePosition();

					if (timelineTrackBounds.Contains(mouseRelativeToTimelineTrack) || trackLabelBounds.Contains(mouseRelativeToTrackLabel))
					{
						if (timelineTrack.DataContext is not TrackViewModel vm || vm.IsNotEditable)
						{
							break;
						}

						return vm;
					}
				}
			}
			return fallbackTrack;
		}
		/// <summary>
		/// Returns true if the drag is a file drop or a editor data format which contains a media or asset path
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		protected bool IsValidDrag(DragEventArgs e)
        {
			// Any FileDrop payload counts as valid without looking at the files. A string payload
			// must also pass IsValidEditorDrag.
			if ((e.Data == null))
            {
                return (false);
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return (true);
            }
            
            if (e.Data.GetDataPresent(DataFormats.StringFormat) && IsValidEditorDrag(e))
            {
                return (true);
            }

            return (false);
        }

		/// <summary>
		/// Invalid drags still reach the routing below; the transition drag is ended only for valid
		/// ones.
		/// </summary>
		protected void DragEnter(object sender, DragEventArgs e)
		{
			if (IsValidDrag(e))
			{
				// End any running transition drags
				GhostTransitionManager.EndTransitionDragToTimeline();
			}

			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				Explorer_DragEnter(e);
			}
			else
			{
				// An editor drag is deserialized here, the media dragger is told the drag entered,
				// and the media is created with a wait cursor shown.
				string dragData = e.Data.GetData(DataFormats.StringFormat) as string;
				if (String.IsNullOrEmpty(dragData))
					return;

				DragDataInfo dragDataInfo = new DragDataSerializer().Deserialize(dragData);
				MediaDragger.OnDragEnterTimeline();
				DragEnter(dragDataInfo, overrideCursor: true);
			}
			// Calling DragOver right away starts the synthetic element drag during DragEnter
			// instead of waiting for the next DragOver event.
			DragOver(sender, e);
		}

		protected void DragOver(object sender, DragEventArgs e)
		{
			// Rejecting here sets the None effect, so the cursor shows that drops are not allowed.
			if (!IsValidDrag(e))
			{
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}

			// Explorer drags return early and leave Handled to Explorer_DragOver.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				Explorer_DragOver(e);
				return;
			}
			string dragData = e.Data.GetData(DataFormats.StringFormat) as string;
			if (String.IsNullOrEmpty(dragData))
				return;

			if (IsValidEditorDrag(e))
			{
				DragDataInfo dragDataInfo = new DragDataSerializer().Deserialize(dragData);
				DragOver(dragDataInfo);
			}
			e.Handled = true;
		}

		/// <summary>
		/// An Explorer drag only resets its file list. An editor drag removes the objects it
		/// created and cancels the synthetic drag before the media dragger is told the drag left.
		/// </summary>
		protected void DragLeave(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				Explorer_DragLeave();
				return;
			}
			string dragData = e.Data.GetData(DataFormats.StringFormat) as string;
			if (String.IsNullOrEmpty(dragData))
				return;

			if (IsValidEditorDrag(e))
			{
				DragLeave();
			}
			MediaDragger.OnDragLeaveTimeline();
		}

		/// <summary>
		/// Routes the drop to the handler for its source. An Explorer drop returns without
		/// publishing the caption-changed event.
		/// </summary>
		protected void Drop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				Explorer_Drop(e);
				return;
			}

			string dragData = e.Data.GetData(DataFormats.StringFormat) as string;
			if (String.IsNullOrEmpty(dragData))
				return;

			DragDataInfo dragDataInfo = new DragDataSerializer().Deserialize(dragData);
			if (dragDataInfo.DragSource == DragSource.MediaBin)
			{
				Media_Drop();
			}
			else if (dragDataInfo.DragSource == DragSource.AssetBin)
			{
				Asset_Drop(dragDataInfo);
			}
			else if (dragDataInfo.DragSource == DragSource.CalloutMediaBin)
			{
				Callout_Drop();
			}
			else if (dragDataInfo.DragSource == DragSource.DynamicCaption)
			{
				DynamicCaption_Drop();
			}
			else if (dragDataInfo.DragSource == DragSource.AssetServiceBin)
			{
				AssetService_Drop(dragDataInfo);
			}
            else if (dragDataInfo.DragSource == DragSource.TeamLibrary)
            {
                TeamAsset_Drop(dragDataInfo);
            }

            // While a replacement is in progress the event is not published here;
            // OnDragStateIsReplacingMediaChanged publishes it when replacement ends.
            if (!DragState.IsReplacingMedia)
					EventAggregator.GetEvent<DynamicCaptionTimelineChangedEvent>().Publish();

			e.Handled = true;
		}

		private static MediaViewModelBase? GetMediaElementVM(FrameworkElement element)
		{
			if (element is null)
			{
				return null;
			}

			return element.DataContext as MediaViewModelBase;
		}

		/// <summary>
		/// Handles the dragged element's thumb being unloaded mid-drag. Deferred at Input priority,
		/// it cancels the synthetic drag, recaptures the mouse on the timeline element and does a
		/// partial reset. Because _MediaElementDragId is kept, the next DragOver finds the new
		/// thumb by that id and starts the drag again.
		/// </summary>
		private void MediaElementUnloaded(object sender, RoutedEventArgs e)
		{
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, () =>
			{
				RaiseDragCompleteOnMediaElement(cancelled: true);

				Mouse.Capture(AssociatedObject, CaptureMode.Element);

				ResetDragState(resetAll: false);
			});
		}

		/// <summary>
		/// Searches the media scroll viewer for a Thumb whose view model has the drag id, and hooks
		/// Unloaded on it so a re-created element can be picked up again.
		/// </summary>
		private bool FindDraggableMediaElement()
		{
			bool mediaElementFound = false;
			_MediaElementDragThumb = TimelineVisual.mediaScrollViewer.FindChildInVisualTree<Thumb>((DependencyObject child) =>
			{
				MediaViewModelBase? viewModel = GetMediaElementVM(child as FrameworkElement);
				return viewModel is not null && viewModel.MediaId == _MediaElementDragId;
			});

			if (_MediaElementDragThumb is not null)
			{
				mediaElementFound = true;
				_MediaElementDragThumb.Unloaded += MediaElementUnloaded;
			}

			return mediaElementFound;
		}

		private void RaiseStartDragOnMediaElement()
		{
			if (_MediaElementDragThumb is not null)
			{
				// Offset (0, half height) makes the drag look as if the element were grabbed at
				// its left edge, halfway down. The drag counts as started only if a handler marks
				// the event handled.
				DragStartedEventArgs e = new DragStartedEventArgs(0, _MediaElementDragThumb.ActualHeight / 2);
				_MediaElementDragThumb.RaiseEvent(e);

				if (e.Handled)
				{
					_MediaElementDragStarted = true;
				}
			}
		}
		
		/// <summary>
		/// Sends a zero DragDelta, only while the thumb still has a media view model and its drag
		/// has started.
		/// </summary>
		private void RaiseDragDeltaOnMediaElement()
		{
			// The next part is deferred so the drag started event has time to reach the media element views
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, () =>
			{
				if (_MediaElementDragThumb is not null &&
					GetMediaElementVM(_MediaElementDragThumb) is not null &&
					_MediaElementDragStarted)
				{
					_MediaElementDragThumb.RaiseEvent(new DragDeltaEventArgs(0, 0));
				}
			});
		}

		/// <summary>
		/// cancelled is true for DragLeave and unload, and false for drops.
		/// </summary>
		private void RaiseDragCompleteOnMediaElement(bool cancelled)
		{
			if (_MediaElementDragThumb is not null)
			{
				// Thumb's DragCompleted handler's canceled parameter doesn't actually tell us if
				// it's been cancelled. So, we have to explicitly call its CancelDrag() method.
				_MediaElementDragThumb.CancelDrag();
				_MediaElementDragThumb.RaiseEvent(new DragCompletedEventArgs(0, 0, canceled: cancelled));
			}
		}

		/// <summary>
		/// Only temporarily mark tracks since we don't know if this will actually be kept or not
		/// yet, as it depends on drag events firing before the drag event on the media happens
		/// </summary>
		private void MarkCreatedTracksAsTemporary()
		{
			// Tracks are marked only after the element drag has really started; both the dragger
			// and the track provider get the same ids.
			if (_MediaElementDragStarted)
			{
				MediaDragger.MarkTracksAsTemporary(_ObjectAddedIds.TrackIds);
				TrackProvider.MarkTracksAsTemporary(_ObjectAddedIds.TrackIds);
			}
		}

		/// <summary>
		/// A full reset (after a drop or leave) forgets the drag id and created ids. A partial
		/// reset (on unload) keeps them so the drag can resume on the same media. Both always
		/// unhook Unloaded and drop the thumb reference.
		/// </summary>
		private void ResetDragState(bool resetAll)
		{
			if (resetAll)
			{
				_MediaElementDragId = (ObjectId)(-1);
				_ObjectAddedIds.Clear();
			}

			_MediaElementDragStarted = false;
			if (_MediaElementDragThumb is not null)
			{
				_MediaElementDragThumb.Unloaded -= MediaElementUnloaded;
				_MediaElementDragThumb = null;
			}
		}

		/// <summary>
		/// Removing dirty tracks will cause the track to get removed from the timeline
		/// </summary>
		private void CleanUpCreatedObjs()
		{
			// Media are removed first, then removal is requested for every track the drag created.
			MediaManager.RemoveMedias(_ObjectAddedIds.MediaIds);
			foreach (ObjectId trackId in _ObjectAddedIds.TrackIds)
			{
				TimelineVM.TrackModifier.RequestRemoveTrack(trackId);
			}
		}

		/// <summary>
		/// Does nothing when the id has no media, for example the -1 sentinel.
		/// </summary>
		private void ScrollToMedia(ObjectId mediaId)
		{
			IMediaViewModel? mediaVM = MediaProvider.MediaFromId(mediaId);
			if (mediaVM is null)
			{
				return;
			}

			TimelineVM.ScrollToShowMedia(mediaVM);
		}

		/// <summary>
		/// Marks the event handled only for a valid Explorer drag; otherwise the event keeps its
		/// default effects.
		/// </summary>
		protected void Explorer_DragOver(DragEventArgs e)
		{
			if (_IsValidExplorerDragToTimeline)
			{
				e.Handled = true;
			}
		}
		protected void Explorer_DragLeave()
		{
			_ValidMediaFilesFromExplorer.Clear();
			TimelineVM.IsExplorerDragOverTimeline = false;
		}

		/// <summary>
		/// Unlike editor drags, nothing is created before the drop: files are imported first and
		/// only the imported paths are added at the mouse time. Analytics run only if media were
		/// actually added.
		/// </summary>
		protected void Explorer_Drop(DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}
			TimelineVM.IsExplorerDragOverTimeline = false;

			if (!_IsValidExplorerDragToTimeline)
			{
				return;
			}

			e.Handled = true;
			// The path list is copied to an array before importing.
			string[] mediaPaths = _ValidMediaFilesFromExplorer.ToArray();
			IEnumerable<string> importedPaths = MediaImporter.ImportFiles(mediaPaths, ImportOrigin.System, ImportSource.AddMedia);

			if (!importedPaths.Any())
			{
				return;
			}

			ITrackViewModel trackVM = GetTrackVMForAdd();
			if (trackVM is null)
			{
				return;
			}

			if (MediaDragger is null || PixelsPerFrameProvider is null)
			{
				return;
			}

			_ObjectAddedIds = MediaDragger.AddMediasToTrack(trackVM, GetInitialDropPosition(), importedPaths.ToArray());
			if (_ObjectAddedIds.MediaIds.Any())
			{
				EditingAnalyticsEventTracker.TrackAddedMediaToTimeline(_ObjectAddedIds.MediaIds);
			}
		}

		/// <summary>
		/// The track and services are checked before building the action. The action adds each
		/// media bin path (Item1 of each pair) at the mouse time, turns off replacement drop zones
		/// and keeps the first new media id, or -1, as the drag id.
		/// </summary>
		protected void Media_DragEnter(DragDataInfo draggingDataInfo, bool overrideCursor)
        {
			ITrackViewModel trackVm = GetTrackVMForAdd();
            if (trackVm is null)
			{
                return;
            }
            if (MediaDragger is null || PixelsPerFrameProvider is null)
			{
                return;
            }

            Action dragAction = new Action(() =>
			{
                if (draggingDataInfo is null)
				{
                    return;
                }
                if (draggingDataInfo.DragSource == DragSource.MediaBin)
				{
                    _ObjectAddedIds = MediaDragger.AddMediasToTrack(trackVm, GetInitialDropPosition(), draggingDataInfo.MediaPathAndType.Select(pathAndType => pathAndType.Item1).ToArray());
                    UpdateAddedMediaDropZones(false);
					_MediaElementDragId = _ObjectAddedIds.MediaIds.Count > 0 ? _ObjectAddedIds.MediaIds[0] : (ObjectId)(-1);
				}
            });
            // DragEnter passes true to show a wait cursor; a retry from DragOver passes false.
            if (overrideCursor)
            {
			    OverrideCursor.OverrideCursorForAction(Cursors.Wait, dragAction);
            }
            else
            {
                dragAction.Invoke();
            }
        }

        /// <summary>
        /// Analytics and drop-zone re-enabling run only if something was added. The synthetic drag
        /// is completed as not cancelled, then the scroll runs now or is queued, and finally
        /// everything is reset.
        /// </summary>
        protected void Media_Drop()
        {
			if (_ObjectAddedIds.Any())
			{
				UpdateAddedMediaDropZones(true);
				EditingAnalyticsEventTracker.TrackAddedMediaToTimeline(_ObjectAddedIds.MediaIds);
			}

            RaiseDragCompleteOnMediaElement(cancelled: false);

            Action scrollAction = new Action(() =>
            {
                ScrollToMedia(_MediaElementDragId);
            });

            // While a replacement is in progress the scroll is queued for
            // OnDragStateIsReplacingMediaChanged.
            if (DragState.IsReplacingMedia)
			{
                _postDragReplaceActions.Add(scrollAction);
            }
            else
			{
                scrollAction.Invoke();
            }

            ResetDragState(resetAll: true);
        }

        /// <summary>
        /// Same flow as Media_DragEnter, but for asset bin paths added with AddAssetsToTrack.
        /// </summary>
        protected void Asset_DragEnter(DragDataInfo draggingDataInfo, bool overrideCursor)
        {
			ITrackViewModel trackVm = GetTrackVMForAdd();
            if (trackVm is null)
			{
                return;
            }
            if (MediaDragger is null || PixelsPerFrameProvider is null)
			{
                return;
            }

            Action dragAction = new Action(() =>
            {
                if (draggingDataInfo is null)
                {
                    return;
                }
                if (draggingDataInfo.DragSource == DragSource.AssetBin)
                {
                    _ObjectAddedIds = MediaDragger.AddAssetsToTrack(trackVm, GetInitialDropPosition(), draggingDataInfo.AssetPathAndType.Select(pathAndType => pathAndType.Item1).ToArray());
                    UpdateAddedMediaDropZones(false);
					_MediaElementDragId = _ObjectAddedIds.MediaIds.Count > 0 ? _ObjectAddedIds.MediaIds[0] : (ObjectId)(-1);
				}
            });
            if (overrideCursor)
            {
                OverrideCursor.OverrideCursorForAction(Cursors.Wait, dragAction);
            }
            else
            {
                dragAction.Invoke();
            }
        }

        /// <summary>
        /// Same as Media_Drop, but it records a library-item analytics event and signals the
        /// dropped asset paths to the view model before the reset.
        /// </summary>
        protected void Asset_Drop(DragDataInfo draggingDataInfo)
        {
			if (_ObjectAddedIds.Any())
			{
				UpdateAddedMediaDropZones(true);
				EditingAnalyticsEventTracker.AddedLibraryItemToTimeline();
			}

            RaiseDragCompleteOnMediaElement(cancelled: false);

            Action scrollAction = new Action(() =>
            {
                ScrollToMedia(_MediaElementDragId);
            });

            if (DragState.IsReplacingMedia)
            {
                _postDragReplaceActions.Add(scrollAction);
            }
            else
            {
                scrollAction.Invoke();
            }

            SignalAssetsDroppedOnTimeline(draggingDataInfo);

            ResetDragState(resetAll: true);
        }

        /// <summary>
        /// Only asset bin drags are signalled; their paths (Item1 of each pair) go to the view
        /// model as a list.
        /// </summary>
        private void SignalAssetsDroppedOnTimeline(DragDataInfo draggingDataInfo)
        {
            if (draggingDataInfo is null)
            {
                return;
            }

            if (draggingDataInfo.DragSource != DragSource.AssetBin)
            {
                return;
            }

            IEnumerable<string> paths = draggingDataInfo.AssetPathAndType.Select(pathAndType => pathAndType.Item1);
            var pathList = paths.ToList();
            TimelineVM?.AssetsDroppedOnTimeline(pathList);
        }

        /// <summary>
        /// Adds a callout using the payload's type, theme id (as a string) and file path. No wait
        /// cursor is used on this path.
        /// </summary>
        protected void Callout_DragEnter(DragDataInfo draggingDataInfo)
        {
            if (draggingDataInfo is null)
			{
                return;
            }

			ITrackViewModel trackVm = GetTrackVMForAdd();
			if (trackVm is null || MediaDragger is null || PixelsPerFrameProvider is null)
			{
                return;
            }
            if (draggingDataInfo.DragSource == DragSource.CalloutMediaBin)
            {
                string calloutType = draggingDataInfo.CalloutType;
                string themeId = draggingDataInfo.ThemeId.ToString();
                string path = draggingDataInfo.FilePath;
                _ObjectAddedIds = MediaDragger.AddCalloutToTrack(trackVm, GetInitialDropPosition(), path, calloutType, themeId);
                UpdateAddedMediaDropZones(false);
				_MediaElementDragId = _ObjectAddedIds.MediaIds.Count > 0 ? _ObjectAddedIds.MediaIds[0] : (ObjectId)(-1);
			}
        }

        protected void Callout_Drop()
        {
            // Analytics and drop zones apply only if a callout was created. The callout type is
            // recorded only when the media resolves to a MediaViewModel.
            if (_MediaElementDragId > (ObjectId)0)
			{
                if (MediaProvider.MediaFromId(_MediaElementDragId) is MediaViewModel mediaVM)
				{
					EditingAnalyticsEventTracker.AddedAnnotation(mediaVM.CalloutType);
				}
				UpdateAddedMediaDropZones(true);
            }

            RaiseDragCompleteOnMediaElement(cancelled: false);

            Action scrollAction = new Action(() =>
            {
                ScrollToMedia(_MediaElementDragId);
            });

            if (DragState.IsReplacingMedia)
            {
                _postDragReplaceActions.Add(scrollAction);
            }
            else
            {
                scrollAction.Invoke();
            }

            ResetDragState(resetAll: true);
        }

		/// <summary>
		/// Dynamic captions are added through the caption gate by track id instead of through the
		/// media dragger.
		/// </summary>
		protected void DynamicCaption_DragEnter(DragDataInfo draggingDataInfo)
		{
			if (draggingDataInfo is null)
			{
				return;
			}

			ITrackViewModel trackVm = GetTrackVMForAdd();
			if (trackVm is null || MediaDragger is null || PixelsPerFrameProvider is null)
			{
				return;
			}

			if (draggingDataInfo.DragSource == DragSource.DynamicCaption)
			{
				_ObjectAddedIds = _dynamicCaptionGate.AddDynamicCaptionVisualizerCallout(trackVm.TrackId, GetInitialDropPosition(), draggingDataInfo.FilePath);


				UpdateAddedMediaDropZones(false);
				_MediaElementDragId = _ObjectAddedIds.MediaIds.Count > 0 ? _ObjectAddedIds.MediaIds[0] : (ObjectId)(-1);
			}

		}

		/// <summary>
		/// Only re-enables drop zones and ends the synthetic drag; Drop publishes the
		/// caption-changed event afterwards.
		/// </summary>
		protected void DynamicCaption_Drop()
		{
			UpdateAddedMediaDropZones(true);

			RaiseDragCompleteOnMediaElement(cancelled: false);

			ResetDragState(resetAll: true);
		}


		/// <summary>
		/// Sets the replacement drop flag on every created media that still resolves; ids with no
		/// media are skipped. It is false while dragging and true once dropped.
		/// </summary>
		private void UpdateAddedMediaDropZones(bool shouldAcceptDrop)
		{
			foreach (ObjectId mediaId in _ObjectAddedIds.MediaIds)
			{
				IMediaViewModel? mediaVM = MediaProvider.MediaFromId(mediaId);
				if (mediaVM is not null)
				{
					mediaVM.CanAcceptReplacementMediaDrop = shouldAcceptDrop;
				}
			}
		}

		/// <summary>
		/// Only a placeholder (name, metadata id, duration, dimensions) is created while dragging;
		/// the asset itself is imported on drop.
		/// </summary>
		protected void AssetService_DragEnter(DragDataInfo draggingDataInfo)
		{
			ITrackViewModel trackVM = GetTrackVMForAdd();

			if (trackVM is null || draggingDataInfo is null || AssetServiceImporter is null || PixelsPerFrameProvider is null)
			{
				return;
			}

			AssetServiceDragData assetServiceData = draggingDataInfo.AssetServiceDragData;
			if (draggingDataInfo.DragSource == DragSource.AssetServiceBin)
			{
				_ObjectAddedIds = AssetServiceImporter.AddAssetPlaceholder(
					assetServiceData.PlaceholderName,
					assetServiceData.MetaDataIdentifier,
					assetServiceData.PlaceholderDuration,
					assetServiceData.Dimensions,
					trackVM.TrackId,
					GetInitialDropPosition()
				);
				UpdateAddedMediaDropZones(shouldAcceptDrop: false);
				_MediaElementDragId = _ObjectAddedIds.MediaIds.Count > 0 ? _ObjectAddedIds.MediaIds[0] : (ObjectId)(-1);
			}
		}

		/// <summary>
		/// Drop zones are enabled and the synthetic drag is completed before anything else. The
		/// import into the existing placeholder and the scroll happen only if a placeholder id
		/// exists, in that order, either now or queued.
		/// </summary>
		protected void AssetService_Drop(DragDataInfo draggingDataInfo)
		{
			UpdateAddedMediaDropZones(true);
			RaiseDragCompleteOnMediaElement(cancelled: false);

			if (_MediaElementDragId > (ObjectId)0)
			{
				Action importAction = new Action(
					() =>
					{
						AssetServiceDragData assetServiceDragData = draggingDataInfo.AssetServiceDragData;
						AssetServiceImporter.ImportAssetForExistingPlaceholderAsync(
							assetServiceDragData.MetaDataIdentifier,
							assetServiceDragData.DownloadUrl,
							assetServiceDragData.AssetCategoryID,
							assetServiceDragData.DownloadName,
							assetServiceDragData.IsPaidAsset
							);
					}
					);

				Action scrollAction = new Action(() =>
				{
					ScrollToMedia(_MediaElementDragId);
				});

				if (DragState.IsReplacingMedia)
				{
					_postDragReplaceActions.Add(importAction);
					_postDragReplaceActions.Add(scrollAction);
				}
				else
				{
					importAction.Invoke();
					scrollAction.Invoke();
				}
			}
			ResetDragState(resetAll: true);
		}

		/// <summary>
		/// Creates a team-library placeholder at the mouse time on the chosen track; the asset is
		/// fetched on drop.
		/// </summary>
		private void TeamAsset_DragEnter(DragDataInfo dragDataInfo)
		{
			ITrackViewModel trackVM = GetTrackVMForAdd();

			if (trackVM is null || dragDataInfo is null)
			{
				return;
			}

			TeamAssetDragData teamAssetData = dragDataInfo.TeamAssetDragData;
			if (dragDataInfo.DragSource == DragSource.TeamLibrary)
			{
                _ObjectAddedIds = _teamLibraryManager.AddTeamAssetPlaceholder(
                    teamAssetData.ItemName,
                    teamAssetData.Identifier,
                    teamAssetData.PlaceholderDurationInSeconds,
                    teamAssetData.Dimensions,
                    trackVM.TrackId,
                    GetInitialDropPosition()
                );
                UpdateAddedMediaDropZones(shouldAcceptDrop: false);
				_MediaElementDragId = _ObjectAddedIds.MediaIds.Count > 0 ? _ObjectAddedIds.MediaIds[0] : (ObjectId)(-1);
			}
		}

        /// <summary>
        /// Mirrors AssetService_Drop, but the import goes through the team library manager.
        /// </summary>
        private void TeamAsset_Drop(DragDataInfo dragDataInfo)
        {
            UpdateAddedMediaDropZones(true);
            RaiseDragCompleteOnMediaElement(cancelled: false);

            if (_MediaElementDragId > (ObjectId)0)
            {
                // The async lambda is stored as an Action, so invoking it returns at its first
                // await and the scroll action runs without waiting for the handler to finish.
                Action importAction = new Action(
                    async () =>
                    {
                        await _teamLibraryManager.DropFromTeamAssetHandlerAsync(
                            dragDataInfo.TeamAssetDragData.FilePath,
                            dragDataInfo.TeamAssetDragData.Hash,
                            dragDataInfo.TeamAssetDragData.Identifier
                        );
					}
                    );

                Action scrollAction = new Action(() =>
                {
                    ScrollToMedia(_MediaElementDragId);
                });

                if (DragState.IsReplacingMedia)
                {
                    _postDragReplaceActions.Add(importAction);
                    _postDragReplaceActions.Add(scrollAction);
                }
                else
                {
                    importAction.Invoke();
                    scrollAction.Invoke();
                }
            }

            ResetDragState(resetAll: true);
        }


        /// <summary>
        /// Routes to the enter handler for the source; only the media and asset paths use
        /// overrideCursor.
        /// </summary>
        protected void DragEnter(DragDataInfo dragDataInfo, bool overrideCursor)
		{
			if (dragDataInfo.DragSource == DragSource.MediaBin)
			{
				Media_DragEnter(dragDataInfo, overrideCursor);
			}
			else if (dragDataInfo.DragSource == DragSource.AssetBin)
			{
				Asset_DragEnter(dragDataInfo, overrideCursor);
			}
			else if (dragDataInfo.DragSource == DragSource.CalloutMediaBin)
			{
				Callout_DragEnter(dragDataInfo);
			}
			else if (dragDataInfo.DragSource == DragSource.DynamicCaption)
			{
				DynamicCaption_DragEnter(dragDataInfo);
			}
			else if (dragDataInfo.DragSource == DragSource.AssetServiceBin)
			{
				AssetService_DragEnter(dragDataInfo);
			}
			else if (dragDataInfo.DragSource == DragSource.TeamLibrary)
			{
				TeamAsset_DragEnter(dragDataInfo);
			}
		}

        /// <summary>
        /// Order matters: created objects are removed, the synthetic drag is cancelled while the
        /// thumb is still referenced, and then all state is reset.
        /// </summary>
        protected void DragLeave()
        {
            CleanUpCreatedObjs();
            RaiseDragCompleteOnMediaElement(cancelled: true);
            ResetDragState(resetAll: true);
        }

        /// <summary>
        /// Called for each DragOver of an editor drag; it keeps the created element following the
        /// mouse.
        /// </summary>
        protected void DragOver(DragDataInfo dragDataInfo)
        {
            // Retries creation, without a wait cursor, while nothing has been added yet, for
            // example when DragEnter found no usable track.
            if (_MediaElementDragId < (ObjectId)1)
            {
                DragEnter(dragDataInfo, overrideCursor: false);
            }

            bool wasMediaElementFound = false;

            // Try to find the media element, since the dragthumb may not exist yet
            if (_MediaElementDragThumb is null)
            {
                // Also re-finds the thumb after MediaElementUnloaded's partial reset has cleared
                // it.
                wasMediaElementFound = FindDraggableMediaElement();
            }

            // This will only do an initial start the first time, since _MediaElementDragStarted will be set to true just once.
            if (wasMediaElementFound || !_MediaElementDragStarted)
            {
                RaiseStartDragOnMediaElement();
                // Tracks are marked temporary only once a start has been accepted.
                if (_MediaElementDragStarted)
                {
                    MarkCreatedTracksAsTemporary();
                }
            }

            // A delta is queued on every DragOver; it is raised only once the start has been
            // handled.
            RaiseDragDeltaOnMediaElement();
        }
    }
}
