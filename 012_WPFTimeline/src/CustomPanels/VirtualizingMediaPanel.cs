using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using WPFTimeline.DataTypes;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.CustomPanels
{
	public class VirtualizingMediaPanel : VirtualPanel
	{
		public static readonly DependencyProperty TimelineDurationProperty = DependencyProperty.Register(
			"TimelineDuration", typeof (long), typeof (VirtualizingMediaPanel), 
			new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty PixelBufferProperty = DependencyProperty.Register(
			"PixelBuffer", typeof (long), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(500L, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty ParentStartTimeProperty = DependencyProperty.Register(
			"ParentStartTime", typeof (long), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty ParentEndTimeProperty = DependencyProperty.Register(
			"ParentEndTime", typeof (long), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsMeasure, OnParentEndTimeChanged)
			);

		public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(
			"PixelsPerFrame", typeof (double), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty UsesTracksProperty = DependencyProperty.Register(
			"UsesTracks", typeof (bool), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty TrackInfoDictionaryProperty = DependencyProperty.Register(
			"TrackInfoDictionary", typeof (Dictionary<ObjectId, TrackProvider.TrackInfo>), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, OnTrackInfoDictionaryChanged, CoerceTrackInfoDictionaryCallBack)
			);

		public static readonly DependencyProperty RightmostObjectPixelOffsetProperty = DependencyProperty.Register(
			"RightmostObjectPixelOffset", typeof (double), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty ScrollViewerPixelOffsetProperty = DependencyProperty.Register(
			"ScrollViewerPixelOffset", typeof (double), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty PixelsAtEndOfTimelineProperty = DependencyProperty.Register(
			"PixelsAtEndOfTimeline", typeof (double), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure)
			);

		public static readonly DependencyProperty TrackProviderProperty = DependencyProperty.Register(
			"TrackProvider", typeof (TrackProvider), typeof (VirtualizingMediaPanel), 
			new PropertyMetadata(null)
            );

		public static readonly DependencyProperty MixerIdProperty = DependencyProperty.Register(
			"MixerId", typeof(ObjectId), typeof (VirtualizingMediaPanel),
            new PropertyMetadata(null)
            );

		public static readonly DependencyProperty MediaStartTimeProperty = DependencyProperty.RegisterAttached(
			NeverTranslateClass.NeverTranslate("MediaStartTime"), typeof (long), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
			);

		public static readonly DependencyProperty MediaDurationProperty = DependencyProperty.RegisterAttached(
			NeverTranslateClass.NeverTranslate("MediaDuration"), typeof (long), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
			);

		public static readonly DependencyProperty MediaTrackIdProperty = DependencyProperty.RegisterAttached(
			NeverTranslateClass.NeverTranslate("MediaTrackId"), typeof (ObjectId), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata((ObjectId) 0, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
			);

		public static readonly DependencyProperty DesiredMediaHeightProperty = DependencyProperty.RegisterAttached(
			NeverTranslateClass.NeverTranslate("DesiredMediaHeight"), typeof (double), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
			);

		public static readonly DependencyProperty ShouldDrawToTheLeftWhenMinWidthMetProperty = DependencyProperty.RegisterAttached(
			NeverTranslateClass.NeverTranslate("ShouldDrawToTheLeftWhenMinWidthMet"), typeof (bool), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
			);

		/// <summary>
		/// This is inherited rather than parent-measure affecting, so setting it on the panel flows
		/// down to every clip without forcing a re-layout.
		/// </summary>
		public static readonly DependencyProperty MediaInCollapsedStateProperty = DependencyProperty.RegisterAttached(
			NeverTranslateClass.NeverTranslate("MediaInCollapsedState"), typeof (bool), typeof (VirtualizingMediaPanel),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits)
			);


		private double _trackHeightSum;

		private bool _measureAfterLayout;

		private IntRange _parentRange = new IntRange(0,0);

		private IntRange _bufferedRange = new IntRange(0,0);

		private Stopwatch _debugStopwatch;

		private HashSet<MediaViewModelBase> _realizedItems;


		public VirtualizingMediaPanel()
		{
			// By default, WPF make bring-into-view requests on MediaPanel which cause major performance hits. 
			// We choose to ignore them and let the ScrollViewer handle the request.
			RequestBringIntoView += MediaPanelRequestBringIntoView;
			LayoutUpdated += MediaPanelLayoutUpdated;

			_debugStopwatch = new Stopwatch();
			_realizedItems = new HashSet<MediaViewModelBase>();
		}
		
		private static void MediaPanelRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
		{
			// Marking the request handled stops it from reaching ancestors. Scrolling is left to
			// the ScrollViewer.
			e.Handled = true;
		}

		private void MediaPanelLayoutUpdated(object sender, EventArgs e)
		{
			// We just came back from having our TrackInfoDictionary changed.
			// Since our measure was not valid when the dictionary changed, we didn't measure,
			// but we need another pass through measure (specifically to figure out our heights) 
			// so we call InvalidateMeasure.
			if (_measureAfterLayout)
			{
				// Clear the flag before invalidating so that this pass queues one re-measure, not
				// a repeating loop.
				_measureAfterLayout = false;
				InvalidateMeasure();
			}
		}

		public IntRange ParentRange
		{
			get
			{
				_parentRange.Minimum = ParentStartTime;
				_parentRange.Maximum = ParentEndTime;
				return _parentRange;
			}
		}

		public IntRange BufferedRange
		{
			get
			{
				// This converts the pixel margin into frames, truncating toward zero. Example:
				// PixelBuffer 500 at 2.5 pixels per frame gives 200 frames. A visible range of
				// 1000..1400 then buffers to 800..1600.
				int bufferInFrames = (int)(PixelBuffer / PixelsPerFrame);
				_bufferedRange.Minimum = ParentStartTime - bufferInFrames;
				_bufferedRange.Maximum = ParentEndTime + bufferInFrames;
				return _bufferedRange;
			}
		}

		public long TimelineDuration
		{
			get { return (long)GetValue(TimelineDurationProperty); }
			set { SetValue(TimelineDurationProperty, value); }
		}

		public long PixelBuffer
		{
			get { return (long)GetValue(PixelBufferProperty); }
			set { SetValue(PixelBufferProperty, value); }
		}

		public long ParentStartTime
		{
			get { return (long)GetValue(ParentStartTimeProperty); }
			set { SetValue(ParentStartTimeProperty, value); }
		}

		public long ParentEndTime
		{
			get { return (long)GetValue(ParentEndTimeProperty); }
			set { SetValue(ParentEndTimeProperty, value); }
		}

		private static void OnParentEndTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			VirtualizingMediaPanel panel = (VirtualizingMediaPanel) sender;
			panel.ParentEndTimeChanged();
		}

		/// <summary>
		/// Only a change of the end time triggers a new realize pass. A change of the start time
		/// only invalidates measure, through its metadata.
		/// </summary>
		public void ParentEndTimeChanged()
		{
			InvalidateReality();
		}

		public double PixelsPerFrame
		{
			get { return (double)GetValue(PixelsPerFrameProperty); }
			set { SetValue(PixelsPerFrameProperty, value); }
		}

		public bool UsesTracks
		{
			get { return (bool)GetValue(UsesTracksProperty); }
			set { SetValue(UsesTracksProperty, value); }
		}

		/// <summary>
		/// Mapping from ObjectId to TrackInfo holding height and offset information.
		/// A value of null indicates to this panel that it shouldn't use tracks.
		/// </summary>
		public Dictionary<ObjectId, TrackProvider.TrackInfo> TrackInfoDictionary
		{
			get { return (Dictionary<ObjectId, TrackProvider.TrackInfo>)GetValue(TrackInfoDictionaryProperty); }
			set { SetValue(TrackInfoDictionaryProperty, value); }
		}

		private static void OnTrackInfoDictionaryChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			VirtualizingMediaPanel panel = (VirtualizingMediaPanel)sender;
			panel.OnTrackInfoDictionaryChanged((Dictionary<ObjectId, TrackProvider.TrackInfo>)e.NewValue);
		}

		private static object CoerceTrackInfoDictionaryCallBack(DependencyObject sender, object value)
		{
			VirtualizingMediaPanel control = sender as VirtualizingMediaPanel;
			Dictionary<ObjectId, TrackProvider.TrackInfo> newDictionary = (Dictionary<ObjectId, TrackProvider.TrackInfo>)value;

			// WPF raises no change callback when the same dictionary instance is set again.
			// Handling that case here means a caller can edit the dictionary in place, reassign
			// it, and still get the track heights recomputed and a new measure.
			if (control != null && newDictionary == control.TrackInfoDictionary)
			{
				control.OnTrackInfoDictionaryChanged(newDictionary);
			}

			return value;
		}

		private void OnTrackInfoDictionaryChanged(Dictionary<ObjectId, TrackProvider.TrackInfo> newDictionary)
		{
			if (newDictionary == null)
			{
				return;
			}

			if (newDictionary.Count > 0)
			{
				// This takes the last entry in enumeration order as the top track. Its height plus
				// its offset from the bottom gives the total track height. Example: a last entry
				// with Height 60 and OffsetFromBottom 240 gives 300.
				KeyValuePair<ObjectId, TrackProvider.TrackInfo> last = newDictionary.Last();
				_trackHeightSum = last.Value.Height + last.Value.OffsetFromBottom;
			}
			else
			{
				// An empty dictionary leaves no track space. A null dictionary returns earlier and
				// keeps the previous sum.
				_trackHeightSum = 0;
			}

			// This call is really ON A TIGHTROPE.  This is a dependency property callback, so you're not supposed to make any
			// layout changes. If non-layout actions are taken this method, then the measure may be valid and we want to
			// re-measure. If anything layout changes are done in this method, then measure cannot be valid.
			// In other words, this is what saves us from invalid layout.

			if (IsMeasureValid)
			{
				// Right now we don't _have_ any place that adds layout changes.
				// So in this block we take no layout changes, and we just
				// InvalidateMeasure here. If we/future devs ever add layout changes
				// to this method, then the measure will not be valid, and this will
				// not be hit.
				InvalidateMeasure();
			}
			else
			{
				// We'll invalidate the measure in the MediaPanel.Layout.Updated
				// (After the layout call has finished.)
				_measureAfterLayout = true;
			}
		}

		public double RightmostObjectPixelOffset
		{
			get { return (double)GetValue(RightmostObjectPixelOffsetProperty); }
			set { SetValue(RightmostObjectPixelOffsetProperty, value); }
		}

		public double ScrollViewerPixelOffset
		{
			get { return (double)GetValue(ScrollViewerPixelOffsetProperty); }
			set { SetValue(ScrollViewerPixelOffsetProperty, value); }
		}

		public double PixelsAtEndOfTimeline
		{
			get { return (double)GetValue(PixelsAtEndOfTimelineProperty); }
			set { SetValue(PixelsAtEndOfTimelineProperty, value); }
		}

		public TrackProvider TrackProvider
		{
			get { return (TrackProvider)GetValue(TrackProviderProperty); }
			set { SetValue(TrackProviderProperty, value); }
		}

		public ObjectId MixerId
		{
			get { return (ObjectId)GetValue(MixerIdProperty); }
			set { SetValue(MixerIdProperty, value); }
		}

		public static void SetMediaStartTime(DependencyObject dependencyObject, long value)
		{
			dependencyObject.SetValue(MediaStartTimeProperty, value);
		}

		public static void SetMediaDuration(DependencyObject d, long value)
		{
			d.SetValue(MediaDurationProperty, value);
		}

		public static void SetMediaTrackId(DependencyObject d, ObjectId value)
		{
			d.SetValue(MediaTrackIdProperty, value);
		}

		public static void SetDesiredMediaHeight(DependencyObject d, double value)
		{
			d.SetValue(DesiredMediaHeightProperty, value);
		}

		public static void SetShouldDrawToTheLeftWhenMinWidthMet(DependencyObject d, bool value)
		{
			d.SetValue(ShouldDrawToTheLeftWhenMinWidthMetProperty, value);
		}

		private double GetTrackHeight(ObjectId trackId)
		{
			if (TrackInfoDictionary != null && TrackInfoDictionary.ContainsKey(trackId))
			{
				return TrackInfoDictionary[trackId].Height;
			}
			
			// An unknown track or a missing dictionary yields 0, which places the clip at the
			// bottom with no forced height.
			return 0;
		}

		private double GetTrackOffset(ObjectId trackId)
		{
			if (TrackInfoDictionary != null && TrackInfoDictionary.ContainsKey(trackId))
			{
				return TrackInfoDictionary[trackId].OffsetFromBottom;
			}

			return 0;
		}

		protected override void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			if (args.Action == NotifyCollectionChangedAction.Reset)
			{
				// A Reset carries no NewItems, so the handler is attached by walking the whole
				// current list.
				IList list = sender as IList;
				if (list != null)
				{
					foreach (var item in list)
					{
						MediaViewModelBase viewModel = item as MediaViewModelBase;
						if (viewModel != null)
						{
							viewModel.MediaMoved += MediaMovedHandler;
						}
					}
				}
			}
			else if (args.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (var item in args.NewItems)
				{
					MediaViewModelBase viewModel = item as MediaViewModelBase;
					if (viewModel != null)
					{
						viewModel.MediaMoved += MediaMovedHandler;
					}
				}
			}
			else if (args.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (var item in args.OldItems)
				{
					MediaViewModelBase viewModel = item as MediaViewModelBase;
					if (viewModel != null)
					{
						viewModel.MediaMoved -= MediaMovedHandler;
					}
				}
			}


			// It might not be necessary to clear our HashSet of realized items here, but I think performance isn't affected because
			// this occurs when the itemscontrol changes which causes the VirtualizingMediaPanel to be re-created anyways.
			_realizedItems.Clear();
		}

		/// <summary>
		/// Whenever an item in the ItemsSource moves, we invalidate it.  This basically
		/// makes it so that *during* a "slip",  the timeline panel realizes and virtualizes
		/// clips as it should.
		/// </summary>
		private void MediaMovedHandler(object sender, MediaViewModelBase.MediaMovedEventArgs e)
		{
			IntRange oldRange = new IntRange(e.OldStartTime, e.OldEndTime);
			IntRange newRange = new IntRange(e.NewStartTime, e.NewEndTime);
			IntRange bufferRange = BufferedRange;

			// Re-realize only when a move carries a clip across the buffer edge. Moves that stay
			// entirely inside or entirely outside the buffer change nothing about which clips
			// should be live.
			if (oldRange.Intersects(bufferRange) != newRange.Intersects(bufferRange))
			{
				InvalidateReality();
			}
		}


		protected override object RealizeOverride(IEnumerable items, object state)
		{
			DebugWriteLine("mp start realize: " + _debugStopwatch.ElapsedMilliseconds);

			// Our state object can be passed to us and determines where we start.  If your control
			// has performance issues during realize, use the state to determine where you stopped
			// and resume there (rather than starting from 0).
			int i = 0;
			// A non-null state is the index returned by an earlier pass, so the scan resumes there
			// instead of at 0.
			if (state != null) i = (int) state;

			ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
			if (itemsControl == null || !itemsControl.HasItems) return null;

			
			ItemCollection itemCollection = itemsControl.Items;
			int amountRealized = 0;
			int amountNewlyRealized = 0;

			DebugWriteLine("mp itemsControl.Items count: " + itemCollection.Count);
			IntRange parentRange = ParentRange;
			IntRange bufferRange = BufferedRange;
			for (; i < itemCollection.Count; i++)
			{
				MediaViewModelBase item = itemCollection[i] as MediaViewModelBase;
				if (item == null) continue;

				IntRange itemRange = new IntRange(item.StartTime, item.EndTime);
				bool inBuffer = itemRange.Intersects(bufferRange);
				bool inParent = itemRange.Intersects(parentRange);

				if (inBuffer || inParent)
				{
					// _realizedItems is the only record of what is live. Checking it makes a clip
					// that stays in range cost no work on later passes, including the item at a
					// resumed index.
					if (!_realizedItems.Contains(item))
					{
						// The clip wants to be realized but isn't, realize it.
						RealizeItem(i, inParent);
						_realizedItems.Add(item);
						amountRealized++;
					}
				}
				else
				{
					if (_realizedItems.Contains(item))
					{
						// The clip is realized but doesn't want to be, virtualize it.
						VirtualizeItem(i);
						_realizedItems.Remove(item);
						amountRealized++;
					}
				}

				// We don't want to do too much realize/virtualizing per loop. It makes things stutter
				if (amountRealized > 20)
				{
					return i;
				}

				
				
			}

			if (amountNewlyRealized > 0)
			{
				DebugWriteLine("!! new realize count: " + amountNewlyRealized);
			}


			DebugWriteLine("mp end realize: " + _debugStopwatch.ElapsedMilliseconds);

			// we're done.
			return null;
		}

		#region Measuring Children
		protected override Size MeasureOverride(Size availableSize)
		{
			_debugStopwatch.Reset();
			_debugStopwatch.Start();

			DebugWriteLine("===================================================");
			DebugWriteLine("mp start measure: " + _debugStopwatch.ElapsedMilliseconds);

			Size resultSize = new Size(0, 0);

			double maximumMediaPanelWidthOffset = 0;

			bool usesTracks = UsesTracks;
	
			DebugWriteLine("mp start measure children: " + _debugStopwatch.ElapsedMilliseconds);
			foreach (object child in Children)
			{
				UIElement element = child as UIElement;
				if (element == null) continue;

				long startTime = (long)element.GetValue(MediaStartTimeProperty);
				long duration = (long)element.GetValue(MediaDurationProperty);
				IntRange clipTimeRange = new IntRange(startTime, startTime + duration);
				// Skip only clips that are outside the visible range and also still need a
				// measure. An out-of-range clip whose measure is already valid goes through again,
				// so ArrangeOverride, which skips invalid measures, can still place it.
				if (!clipTimeRange.Intersects(ParentRange) && !element.IsMeasureValid) continue;

				// We want to measure all (that aren't already valid) clips in the 
				// desired time range to be size (Infinity, Infinity). This is
				// unfortunate, when the items are in a horizontal stack panel,
				// because a new InvalidateMeasure is called every time they measure
				// - so HStackPanel doesn't cache measurements.

				// We pull the value from the attached property because its set by the datatemplate
				// in media panel, and the element doesn't know any better.
				ObjectId trackId = (ObjectId) element.GetValue(MediaTrackIdProperty);

				double desiredHeight = (double)element.GetValue(DesiredMediaHeightProperty);

				// Measure with infinity and see how big it wants to be.
				double desiredWidth = duration*PixelsPerFrame;
				FrameworkElement frameworkElement = element as FrameworkElement;
				if (frameworkElement != null)
				{
					desiredWidth = Math.Max(frameworkElement.MinWidth, desiredWidth);
				}
				// The width is the clip's duration in pixels, but never less than the element's
				// MinWidth. The height is left unbounded. Example: 40 frames at 2 pixels per frame
				// is 80, and a MinWidth of 120 makes the width 120.
				element.Measure(new Size(desiredWidth, double.PositiveInfinity));

				if (usesTracks && TrackInfoDictionary != null && TrackInfoDictionary.ContainsKey(trackId))
				{
					// This records how far a clip's desired height overshoots the space from its
					// track's bottom offset to the top of all tracks. Example: with a track sum of
					// 300, an offset of 100 and a desired height of 250, the overshoot is 250 -
					// 200 = 50. That 50 is then added to the panel height.
					maximumMediaPanelWidthOffset = Math.Max(
						maximumMediaPanelWidthOffset,
						desiredHeight - (_trackHeightSum - TrackInfoDictionary[trackId].OffsetFromBottom)
						);
				}
				
			}

			DebugWriteLine("mp end measure children: " + _debugStopwatch.ElapsedMilliseconds);

			// Now to measure our own desired size. The width will fit all of our children.
			// The height matches the max height plus how far off the bottom a clip in a track may have
			// needed to move, plus how much space we reserved for new tracks.
			resultSize.Width = TimelineDuration * PixelsPerFrame;
			resultSize.Width += PixelsAtEndOfTimeline;
			resultSize.Width = Math.Max(resultSize.Width, RightmostObjectPixelOffset + PixelsAtEndOfTimeline);
			resultSize.Width = Math.Max(resultSize.Width, ScrollViewerPixelOffset);

			if (usesTracks)
			{
				resultSize.Height = Math.Max(resultSize.Height, _trackHeightSum);
				resultSize.Height += maximumMediaPanelWidthOffset;
			}
			else
			{
				// Without tracks the panel asks for no height and takes whatever height its parent
				// arranges.
				resultSize.Height = 0;
			}

			DebugWriteLine("mp end measure: " + _debugStopwatch.ElapsedMilliseconds);
			return resultSize;
		}
		#endregion

		#region Arranging Children
		protected override Size ArrangeOverride(Size finalSize)
		{
			_debugStopwatch.Reset();
			_debugStopwatch.Start();

			DebugWriteLine("mp start arrange: " + _debugStopwatch.ElapsedMilliseconds);

			bool usesTracks = UsesTracks;

			// Track order follows the dictionary's enumeration order, the same order that the
			// height sum relies on.
			List<ObjectId> orderedTrackIds = 
				TrackInfoDictionary == null? null : TrackInfoDictionary.Select(x => x.Key).ToList();
			
			int highestZIndex = orderedTrackIds == null ? 0 : (orderedTrackIds.Count - 1)*5;
			
			DebugWriteLine("arrange count: " + Children.Count);
			foreach (UIElement element in Children)
			{
				// Children that MeasureOverride skipped still have an invalid measure, so they are
				// not arranged in this pass.
				if (!element.IsMeasureValid) continue;

				long startTime = (long)element.GetValue(MediaStartTimeProperty);
				ObjectId trackId = (ObjectId)element.GetValue(MediaTrackIdProperty);

				// If we're not using tracks, the height desired height is what we set it to and the offset is irrelevant.
				double trackHeight = usesTracks ? GetTrackHeight(trackId) : 0;

				bool stretchToLeft = (bool)element.GetValue(ShouldDrawToTheLeftWhenMinWidthMetProperty);

				// The height we want is the height we get if we want more than the height, and the height of our track if 
				// we want less, (so that we "stretch" to fill the size of the track).

				// If we're not using tracks, the height is just the height of the media panel.
				double height; 

				if (usesTracks)
				{
					// A clip shorter than its track stretches to fill it. A taller clip keeps its
					// own height and grows upward.
					height = element.DesiredSize.Height < trackHeight ? trackHeight : element.DesiredSize.Height;
				}
				else
				{
					height = finalSize.Height;
				}

				
				// Arrangement location is easy. You're at startTime * precision, and at the bottom of the media panel.
				double xLocation = startTime*PixelsPerFrame;

				double yLocation = 0;

				if (usesTracks)
				{
					// If you have a height of 50 in the track and your height is 30, your eyOffsetLocation is 20 because we have to shift you 20 down so that you
					// meet the track line.
					double eyOffsetLocation = trackHeight - height;
					
					// The distance from the bottom of the control is the offset from the bottom plus the track height minus your offset.
					double tyOffset = GetTrackOffset(trackId) + trackHeight - eyOffsetLocation;

					// Arrangement is calculated X, Y from top left, so we need the distance from the top of the control.
					// So convert from the control.
					yLocation = finalSize.Height - tyOffset;
				}

				if (stretchToLeft)
				{
					// When MinWidth makes the element wider than its duration, its right edge
					// stays at the clip end time. Example: a duration of 80 pixels with a desired
					// width of 120 moves x left by 40.
					double actualWidth = ((long)element.GetValue(MediaDurationProperty))*PixelsPerFrame;
					if (actualWidth < element.DesiredSize.Width)
					{
						// We keep the right side in place (probably only depends on the ending time and the actual widht)
						// And bleed off to the left "into" the clip before us.
						double periodWidth = element.DesiredSize.Width - actualWidth;
						xLocation -= periodWidth;
					}
				}


				element.Arrange(new Rect(xLocation, yLocation, element.DesiredSize.Width, height));

				// Lower zindex track = higher on the timeline = should not be obscured
				int correctZIndex = orderedTrackIds == null ? 0 : (highestZIndex - orderedTrackIds.IndexOf(trackId))*5;
				Panel.SetZIndex(element, correctZIndex);
			}

			DebugWriteLine("mp end arrange: " + _debugStopwatch.ElapsedMilliseconds);

			return finalSize;
		}
		#endregion

		#region Overridden Rendering Code

		protected override void OnRender(DrawingContext dc)
		{
			_debugStopwatch.Reset();
			_debugStopwatch.Start();

			DebugWriteLine("mp start render: " + _debugStopwatch.ElapsedMilliseconds);
			base.OnRender(dc);
			DebugWriteLine("mp end render: " + _debugStopwatch.ElapsedMilliseconds);
		}

		protected override Geometry GetLayoutClip(Size layoutSlotSize)
		{
			// Children are clipped to the panel's layout slot, so clips that bleed left or
			// overshoot in height don't draw outside it.
			return new RectangleGeometry(new Rect(0, 0, layoutSlotSize.Width, layoutSlotSize.Height));
		}
		#endregion

		private static void DebugWriteLine(string message)
		{
		}


	}
}
