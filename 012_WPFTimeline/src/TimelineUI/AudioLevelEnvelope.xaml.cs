using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for AudioLevelEnvelope.xaml
    /// </summary>
    public partial class AudioLevelEnvelope : UserControl
    {
        #region public fields

        /// <summary>
        /// List of audio keyframes
        /// </summary>
        public static readonly DependencyProperty AudioLevelKeyframeListProperty =
            DependencyProperty.Register("AudioLevelKeyframeList", typeof(ObservableCollection<AudioLevelKeyframeViewModel>), typeof(AudioLevelEnvelope), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnAudioLevelKeyframeListChanged));

        /// <summary>
        /// Duration of the containing media
        /// </summary>
        public static readonly DependencyProperty MediaDurationProperty =
            DependencyProperty.Register("MediaDuration", typeof(long), typeof(AudioLevelEnvelope), new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Width of the audio level keyframes
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(AudioLevelEnvelope), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Height of the section below 0dB
        /// </summary>
        public static readonly DependencyProperty BottomSectionHeightProperty =
            DependencyProperty.Register("BottomSectionHeight", typeof(double), typeof(AudioLevelEnvelope), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Height of the section above 0dB
        /// </summary>
        public static readonly DependencyProperty TopSectionHeightProperty =
            DependencyProperty.Register("TopSectionHeight", typeof(double), typeof(AudioLevelEnvelope), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion public fields

        // Contains the geometry to be rendered
        private Geometry _audioEnvelopeData;

        #region public constructors

        /// <summary>
        /// Constructor for AudioLevelEnvelope
        /// </summary>
        public AudioLevelEnvelope()
        {
            // Keyframe subscriptions are made on Loaded and dropped on Unloaded. The per-item
            // PropertyChanged handlers are strong, so removing them on Unloaded lets the view
            // models release an envelope that has left the tree.
            InitializeComponent();
            Loaded += AudioLevelEnvelope_Loaded;
            Unloaded += AudioLevelEnvelope_Unloaded;
        }

        private void AudioLevelEnvelope_Loaded(object sender, RoutedEventArgs e)
        {
            AddHandlersToItems(AudioLevelKeyframeList);
            AddWeakCollectionChangedHandler(AudioLevelKeyframeList);
        }

        private void AudioLevelEnvelope_Unloaded(object sender, RoutedEventArgs e)
        {
            RemoveHandlersFromItems(AudioLevelKeyframeList);
            RemoveWeakCollectionChangedHandler(AudioLevelKeyframeList);
        }

        #endregion public constructors

        #region public properties

        /// <summary>
        /// List of audio keyframes
        /// </summary>
        public ObservableCollection<AudioLevelKeyframeViewModel> AudioLevelKeyframeList
        {
            get => (ObservableCollection<AudioLevelKeyframeViewModel>)GetValue(AudioLevelKeyframeListProperty);
            set => SetValue(AudioLevelKeyframeListProperty, value);
        }

        /// <summary>
        /// Subscriptions are always dropped from the old list. The new list is hooked at once
        /// while loaded, otherwise on the next Loaded.
        /// </summary>
        private static void OnAudioLevelKeyframeListChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var envelope = sender as AudioLevelEnvelope;
            var oldList = e.OldValue as ObservableCollection<AudioLevelKeyframeViewModel>;
            var newList = e.NewValue as ObservableCollection<AudioLevelKeyframeViewModel>;
            envelope.RemoveHandlersFromItems(oldList);
            envelope.RemoveWeakCollectionChangedHandler(oldList);
            if (envelope.IsLoaded)
            {
                envelope.AddHandlersToItems(newList);
                envelope.AddWeakCollectionChangedHandler(newList);
            }
        }

        /// <summary>
        /// The weak event manager keeps the collection from holding a strong reference to this
        /// control through CollectionChanged.
        /// </summary>
        private void AddWeakCollectionChangedHandler(ObservableCollection<AudioLevelKeyframeViewModel> keyframes)
        {
            if (keyframes != null)
                WeakEventManager<ObservableCollection<AudioLevelKeyframeViewModel>, NotifyCollectionChangedEventArgs>.AddHandler(keyframes, "CollectionChanged", AudioLevelKeyframeListCollectionChanged);
        }

        private void RemoveWeakCollectionChangedHandler(ObservableCollection<AudioLevelKeyframeViewModel> keyframes)
        {
            if (keyframes != null)
                WeakEventManager<ObservableCollection<AudioLevelKeyframeViewModel>, NotifyCollectionChangedEventArgs>.RemoveHandler(keyframes, "CollectionChanged", AudioLevelKeyframeListCollectionChanged);
        }

        /// <summary>
        /// Moves the per-item PropertyChanged subscription from removed items to added items, so
        /// every keyframe in the list keeps triggering a redraw.
        /// </summary>
        private void AudioLevelKeyframeListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged oldItem in e.OldItems)
                {
                    oldItem.PropertyChanged -= AudioKeyframePropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged newItem in e.NewItems)
                {
                    newItem.PropertyChanged += AudioKeyframePropertyChanged;
                }
            }
        }

        private void AddHandlersToItems(IEnumerable<AudioLevelKeyframeViewModel> items)
        {
            if (items != null)
            {
                foreach (var o in items)
                {
                    o.PropertyChanged += AudioKeyframePropertyChanged;
                }
            }
        }

        private void RemoveHandlersFromItems(IEnumerable<AudioLevelKeyframeViewModel> items)
        {
            if (items != null)
            {
                foreach (var o in items)
                {
                    o.PropertyChanged -= AudioKeyframePropertyChanged;
                }
            }
        }

        /// <summary>
        /// Any property change on any keyframe invalidates the control, and OnRender then rebuilds
        /// the whole geometry from the list.
        /// </summary>
        private void AudioKeyframePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Gets or sets the MediaDuration property.
        /// This dependency property indicates the duration of the media.
        /// </summary>
        public long MediaDuration
        {
            get => (long)GetValue(MediaDurationProperty);
            set => SetValue(MediaDurationProperty, value);
        }

        /// <summary>
        /// Gets or sets the PixelsPerFrame property.
        /// This dependency property indicates the timeline zoom scale.
        /// </summary>
        public double PixelsPerFrame
        {
            get => (double)GetValue(PixelsPerFrameProperty);
            set => SetValue(PixelsPerFrameProperty, value);
        }

        /// <summary>
        /// Gets or sets the BottomSectionHeight property.
        /// This dependency property indicates the height of the area below 0dB.
        /// </summary>
        public double BottomSectionHeight
        {
            get => (double)GetValue(BottomSectionHeightProperty);
            set => SetValue(BottomSectionHeightProperty, value);
        }

        /// <summary>
        /// Gets or sets the TopSectionHeight property.
        /// This dependency property indicates the height of the area above 0dB.
        /// </summary>
        public double TopSectionHeight
        {
            get => (double)GetValue(TopSectionHeightProperty);
            set => SetValue(TopSectionHeightProperty, value);
        }
        #endregion public properties

        /// <summary>
        /// Renders the audi keyframeslevel caurve.
        /// </summary>
        /// <param name="drawingContext">The drawing context.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Convert audio keyframe collection to geometry
            _audioEnvelopeData = ConvertAudioPointCollectionToGeometry(AudioLevelKeyframeList,
                MediaDuration,
                PixelsPerFrame,
                BottomSectionHeight,
                TopSectionHeight);

            // Renders geometry
            drawingContext.DrawGeometry(Foreground, null, _audioEnvelopeData);
        }

        /// <summary>
        /// Converts the audio point collection to a geometry object.
        /// </summary>
        /// <param name="audioPointList">The audio point list.</param>
        /// <param name="mediaDuration">Duration of the media.</param>
        /// <param name="pixelsPerFrame">The pixels per frame.</param>
        /// <param name="bottomSectionHeight">Height of the bottom section.</param>
        /// <param name="topSectionHeight">Height of the top section.</param>
        /// <returns>The converted Geometry.</returns>
        public static Geometry ConvertAudioPointCollectionToGeometry(
            ObservableCollection<AudioLevelKeyframeViewModel> audioPointList,
            double mediaDuration,
            double pixelsPerFrame,
            double bottomSectionHeight,
            double topSectionHeight)
        {
            // A null or empty list returns an empty group, so OnRender draws nothing.
            GeometryGroup geometryGroup = new GeometryGroup();

            if (audioPointList == null || audioPointList.Count < 1)
            {
                return geometryGroup;
            }

            // Builds one closed, filled polygon. Example with bottom 20, top 40 (total 60), 2
            // pixels per frame, duration 100, and keyframes at frame 0 level 1 and frame 50 level
            // 3: (0,60) → (0,40) → (100,20) → (200,20) → (200,60), then closed.
            PathGeometry wave = new PathGeometry();
            var figures = new PathFigureCollection();

            //figure 1
            double startingY = AudioLevelKeyframe.PixelOffsetFromAudioLevel(audioPointList[0].KeyframeValue, bottomSectionHeight, topSectionHeight);
            // X in pixels is the parametric frame times the zoom scale.
            double startingX = audioPointList[0].KeyframeParametricFrame * pixelsPerFrame;

            PathFigure path1 = new PathFigure();
            // Start on the bottom edge (offset = total height, the same as level 0) so the fill
            // reaches the floor.
            path1.StartPoint = new Point(startingX, bottomSectionHeight + topSectionHeight);
            // Rises to the first keyframe's level. Nothing to the left of the first keyframe is
            // filled.
            path1.Segments.Add(new LineSegment(new Point(startingX, startingY), false));

            // Each item adds one vertex in list order: its next keyframe's point, or for the last
            // item its own level at the media end, which draws a flat tail.
            foreach (var item in audioPointList)
            {
                startingY = AudioLevelKeyframe.PixelOffsetFromAudioLevel(item.KeyframeValue, bottomSectionHeight, topSectionHeight);
                double endingY = item.HasNextKeyframe ? AudioLevelKeyframe.PixelOffsetFromAudioLevel(item.NextKeyframe.KeyframeValue, bottomSectionHeight, topSectionHeight) : startingY;
                startingX = item.HasNextKeyframe ? item.NextKeyframe.KeyframeParametricFrame * pixelsPerFrame : mediaDuration * pixelsPerFrame;
                // Segments are unstroked. With a null pen in OnRender only the Foreground fill
                // shows.
                path1.Segments.Add(new LineSegment(new Point(startingX, endingY), false));
            }

            // Drops to the bottom edge at the media end. IsClosed then joins back to the start
            // point along the floor.
            path1.Segments.Add(new LineSegment(new Point(mediaDuration * pixelsPerFrame, bottomSectionHeight + topSectionHeight), false));
            path1.IsClosed = true;
            figures.Add(path1);

            wave.Figures = figures;
            geometryGroup.Children.Add(wave);

            return geometryGroup;
        }
    }
}
