using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using NeverTranslateNS;
using InteropDependencies;
using WPFTimeline.Tracks;

namespace WPFTimeline.CustomPanels
{
    /// <summary>
    /// Lays out media clips horizontally by start frame and vertically by track, using offsets
    /// measured up from the panel bottom.
    /// </summary>
    public class BasicMediaPanel : System.Windows.Controls.Panel
    {
        /// <summary>
        /// Gap between z-index values of adjacent tracks, leaving room for values in between.
        /// </summary>
        private const int ZIndexMultiplier = 5;

        #region Dependency Properties
        /// <summary>
        /// Specifies how many pixels to draw for 1 frame. Larger numbers mean more zoomed in. Smaller numbers mean more zoomed out
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty;

        /// <summary>
        /// The set of track info dictionary, keyed by track id.
        /// </summary>
        public static readonly DependencyProperty TrackInfoDictionaryProperty;

        /// <summary>
        /// Specifies a fixed width to draw after the end of the data in the timeline. 
        /// Useful for creating additional empty space at the end of a sequence.
        /// </summary>
        public static readonly DependencyProperty PixelsAtEndOfTimelineProperty;
        #endregion

        #region Attached Dependency Properties
        public static readonly DependencyProperty MediaStartFrameProperty;
        public static readonly DependencyProperty MediaDurationInFramesProperty;
        public static readonly DependencyProperty MediaTrackIdProperty;
        public static readonly DependencyProperty MediaHeightProperty;
        #endregion

        #region CLR Properties
        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        public Dictionary<ObjectId, TrackInfo> TrackInfoDictionary
        {
            get { return (Dictionary<ObjectId, TrackInfo>)GetValue(TrackInfoDictionaryProperty); }
            set { SetValue(TrackInfoDictionaryProperty, value); }
        }

        private static void OnTrackInfoDictionaryChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as BasicMediaPanel).OnTrackInfoDictionaryChanged(e.NewValue as Dictionary<ObjectId, TrackInfo>);
        }

        /// <summary>
        /// Setting the same dictionary instance raises no change callback, so coercion triggers the
        /// refresh itself for in-place edits.
        /// </summary>
        private static object CoerceTrackInfoDictionaryCallBack(DependencyObject sender, object value)
        {
            BasicMediaPanel panel = (sender as BasicMediaPanel);
            Dictionary<ObjectId, TrackInfo> dictionary = (Dictionary<ObjectId, TrackInfo>)value;
            if (null != panel && dictionary == panel.TrackInfoDictionary)
            {
                panel.OnTrackInfoDictionaryChanged(dictionary);
            }

            return value;
        }

        private void OnTrackInfoDictionaryChanged(Dictionary<ObjectId, TrackInfo> newDictionary)
        {
            if (null == newDictionary)
                return;

            if (newDictionary.Count > 0)
            {
                // Assumes the last entry in enumeration order is the topmost track, so its offset
                // plus height is the total track height.
                KeyValuePair<ObjectId, TrackInfo> lastPair = newDictionary.Last();
                _trackHeightSum = lastPair.Value.Height + lastPair.Value.OffsetFromBottom;
            }
            else
            {
                _trackHeightSum = 0;
            }

            // Invalidating during our own MeasureOverride would not take effect, so the request is
            // queued for after the current pass.
            if (_isMeasuring)
            {
                InvalidateMeasureAfterCurrentMeasure();
            }
            else
            {
                InvalidateMeasure();
            }
        }

        public double PixelsAtEndOfTimeline
        {
            get
            {
                return (double) GetValue(PixelsAtEndOfTimelineProperty);
            }
            set
            {
                SetValue(PixelsAtEndOfTimelineProperty, value);
            }
        }
        #endregion

        #region CLR Methods for Attached Properties
        public static void SetMediaStartFrame(DependencyObject dependencyObject, long value)
        {
            dependencyObject.SetValue(MediaStartFrameProperty, value);
        }

        public static void SetMediaDurationInFrames(DependencyObject d, long value)
        {
            d.SetValue(MediaDurationInFramesProperty, value);
        }

        public static void SetMediaTrackId(DependencyObject d, ObjectId value)
        {
            d.SetValue(MediaTrackIdProperty, value);
        }

        public static void SetMediaHeight(DependencyObject d, double value)
        {
            d.SetValue(MediaHeightProperty, value);
        }
        #endregion
        #region CLR Methods
        protected override Size MeasureOverride(Size availableSize)
        {
            _isMeasuring = true;
            try
            {
                return MeasureChildren();
            }
            finally
            {
                _isMeasuring = false;
            }
        }

        private Size MeasureChildren()
        {
            Size desiredSize = new Size();
            double desiredHeight = 0.0;

            double pixelsPerFrame = PixelsPerFrame;
            Dictionary<ObjectId, TrackInfo> dictionary = TrackInfoDictionary;
            foreach (UIElement child in Children)
            {
                // Attached values are read unchecked and cast straight to their registered types.
                long mediaStartFrame = (long)child.GetValue(MediaStartFrameProperty);
                long mediaDurationInFrame = (long)child.GetValue(MediaDurationInFramesProperty);
                ObjectId mediaTrackId = (ObjectId)child.GetValue(MediaTrackIdProperty);
                double height = (double)child.GetValue(MediaHeightProperty);


                double left = mediaStartFrame * pixelsPerFrame;
                double width = mediaDurationInFrame * pixelsPerFrame;
                if (child is FrameworkElement fe)
                {
                    // MinWidth and MinHeight win over the frame-based size, so a very short clip
                    // is never measured thinner than its minimum.
                    width = Math.Max(fe.MinWidth, width);
                    height = Math.Max(fe.MinHeight, height);
                }

                // measure the child
                child.Measure(new Size(width, height));

                desiredSize.Width = Math.Max(desiredSize.Width, left + width);
                if (null != dictionary && dictionary.TryGetValue(mediaTrackId, out TrackInfo trackInfo))
                {
                    // How far this child sticks out above the top of the stack of tracks; only
                    // overflow past the total track height adds height.
                    desiredHeight = Math.Max(desiredHeight, height - (_trackHeightSum - trackInfo.OffsetFromBottom));
                }
            }

            desiredSize.Width += PixelsAtEndOfTimeline;
            // The panel is at least as tall as all tracks even when no child fills them.
            desiredSize.Height = Math.Max(desiredSize.Height, _trackHeightSum);
            desiredSize.Height += desiredHeight;
            return desiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double pixelsPerFrame = PixelsPerFrame;
            Dictionary<ObjectId, TrackInfo> dictionary = TrackInfoDictionary;
            // Track order here gives each child's stacking priority.
            List<ObjectId>? trackList = dictionary?.Select(x => x.Key).ToList();

            // With three tracks this is 10, the base the z-index is computed from.
            int maxZIndexMultiplier = (trackList == null) ? 0 : (trackList.Count - 1) * ZIndexMultiplier;
            foreach (UIElement child in Children)
            {
                long mediaStartFrame = (long)child.GetValue(MediaStartFrameProperty);
                ObjectId mediaTrackId = (ObjectId)child.GetValue(MediaTrackIdProperty);

                TrackInfo? trackInfo = null;
                dictionary?.TryGetValue(mediaTrackId, out trackInfo);
                double trackHeight = (trackInfo?.Height) ?? 0;

                // Fix to force override the layout arrange logic to take the minimum height into account.
                double desiredHeight = child.DesiredSize.Height < trackHeight ? trackHeight : child.DesiredSize.Height;

                double x = mediaStartFrame * pixelsPerFrame;

                // Figure out the actual offset from the bottom of the panel by taking the track offset + the track height and 
                // then subtract the child desired height to make sure that this element occupies the full height of the track.
                double bottomOffsetToShaveOff = trackHeight - desiredHeight;
                // Subtracting the shave-off leaves offset + desired height, so the top of a taller
                // child rises above its track while its bottom stays on the track bottom.
                double offsetFromBottom = ((trackInfo?.OffsetFromBottom) ?? 0) + trackHeight - bottomOffsetToShaveOff;
                double y = finalSize.Height - offsetFromBottom;

                // Workaround to force panel elements with a specific height to arrange to a height larger than the measurement (useful for text question stimuli).
                if (child is FrameworkElement fe)
                {
                    desiredHeight = Math.Max(fe.MinHeight, desiredHeight);
                }

                child.Arrange(new Rect(x, y, child.DesiredSize.Width, desiredHeight));

                // Earlier tracks get higher z-index. An unknown track id gives IndexOf -1, placing
                // the child above every known track.
                int zIndex = (trackList == null) ? 0 : (maxZIndexMultiplier - trackList.IndexOf(mediaTrackId)) * ZIndexMultiplier;
                Panel.SetZIndex(child, zIndex);
            }
            return finalSize;
        }

        private RectangleGeometry? _layoutClip;

        /// <summary>
        /// The clip is reused and frozen while the slot size is unchanged, so layout passes do not
        /// allocate a new geometry.
        /// </summary>
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            Rect backgroundRect = new Rect(0, 0, layoutSlotSize.Width, layoutSlotSize.Height);

            if (_layoutClip == null || _layoutClip.Rect != backgroundRect)
            {
                _layoutClip = new RectangleGeometry(backgroundRect);
                _layoutClip.Freeze();
            }

            return _layoutClip;
        }
        #endregion
        #region Constructor
        static BasicMediaPanel()
        {
            PixelsPerFrameProperty = DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

            TrackInfoDictionaryProperty = DependencyProperty.Register(nameof(TrackInfoDictionary), typeof(Dictionary<ObjectId, TrackInfo>), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, OnTrackInfoDictionaryChanged, CoerceTrackInfoDictionaryCallBack));

            PixelsAtEndOfTimelineProperty = DependencyProperty.Register(nameof(PixelsAtEndOfTimeline), typeof(double), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

            MediaStartFrameProperty = DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("MediaStartFrame"), typeof(long), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));
            MediaDurationInFramesProperty = DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("MediaDurationInFrames"), typeof(long), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

            MediaTrackIdProperty = DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("MediaTrackId"), typeof(ObjectId), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(default(ObjectId), FrameworkPropertyMetadataOptions.AffectsArrange));
            MediaHeightProperty = DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("MediaHeight"), typeof(double), typeof(BasicMediaPanel),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));
        }

        public BasicMediaPanel()
        {
            // Stops this panel from raising bring-into-view to a host ScrollViewer; see the
            // handler below.
            RequestBringIntoView += MediaPanelRequestBringIntoView;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Because some scenarios show an umbrella web app site as the root Visual in a MediaView
        /// those sites show a ScrollViewer to enable easy scrolling as needed on devices of different sizes. That ScrollViewer
        /// constantly raises events of many flavors whenever navigation within the site occurs.
        /// 
        /// Most of those events are ignored by this Panel type.
        /// Some of them cause problems in this type. In particular the
        /// ScrollViewer injects itself into this object hierarchy and uses both:
        /// 
        /// FrameworkElement.BringIntoView (); // where this is the Panel type.
        /// Panel.ExtentHeight; // and gets the value for return. Seems to be a no-op since this class does not report on that property.
        /// 
        /// This event handler is a very easy patch to suppress the BringIntoView behavior and allow the ScrollViewer to work
        /// in this application context.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void MediaPanelRequestBringIntoView(object? sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        private void InvalidateMeasureAfterCurrentMeasure()
        {
            // Collapses repeated requests in one measure pass into a single deferred invalidation.
            if (_deferredMeasurePending)
            {
                return;
            }

            _deferredMeasurePending = true;
            // Render priority runs the invalidation after the current layout pass has finished but
            // before drawing.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
            {
                _deferredMeasurePending = false;
                InvalidateMeasure();
            }));
        }

        private double _trackHeightSum;
        private bool _isMeasuring;
        private bool _deferredMeasurePending;
        #endregion
    }
}
