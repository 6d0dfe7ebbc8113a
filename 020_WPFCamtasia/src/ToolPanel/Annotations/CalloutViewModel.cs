/*
 * Represents one callout in the annotations panel. It requests a thumbnail for itself, and its
 * commands either add the callout at the playhead or replace the selected timeline media with it.
 * Thumbnails arrive through an event on the shared thumbnail loader gate, so GenerateThumbnail
 * subscribes before making the request. The handler keeps only results that match this item's file
 * path and request source, and Unsubscribe detaches it. Both timeline actions pass the file path,
 * the callout def type string and the theme ID, then report the add to analytics with a
 * CalloutType derived from the type string and category.
 */
using InteropDependencies.Annotations;
using InteropDependencies.Thumbnail;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Theming.Model;
using WPFCamtasia.Presets;
using WPFCommonFiles.Analytics;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;
using CalloutType = InteropDependencies.Annotations.CalloutType;

namespace WPFCamtasia.ToolPanel.Annotations
{

    public class CalloutViewModel : ViewModelBase, ICalloutViewModel, IFavoriteable
    {
        /// <summary>
        /// Thumbnail width and height passed to the loader gate with each request.
        /// </summary>
        public const int ThumbnailWidth = 70;
        public const int ThumbnailHeight = 70;

        private readonly IMediaProvider _mediaProvider;
        private readonly IThumbnailLoaderGate _thumbnailLoaderGate;
        /// <summary>
        /// Identifies this panel's requests, so thumbnails made for other requesters of the same
        /// file are ignored.
        /// </summary>
        private readonly string _requestSource;
        private readonly ITimeline _timeline;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;

        private BitmapSource _iconBitmap;
        private bool _ShouldShow;
        private ICommand _addToTimelineAtPlayheadCommand;
        private ICommand _replaceMediaOnTimelineWithCalloutCommand;


        public Theming.Model.ITheme Theme { get; }

        public IFavoriteItemViewModel FavoriteViewModel { get; }

        public IPresetableItemViewModel PresetableViewModel { get; }



        public CalloutViewModel(CalloutCategory category,
            CalloutStyle style,
            string type,
            string filePath,
            IThumbnailLoaderGate thumbnailLoaderGate,
            IFavoriteItemViewModel favoriteViewModel,
            IPresetableItemViewModel presetableViewModel,
            IMediaProvider mediaProvider,
            string requestSource,
            Theming.Model.ITheme theme,
            ITimeline timeline,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            ITimelineTabContainerViewModel timelineTabContainerViewModel)
        {
            Category = category;
            Style = style;
            // Every string and interface argument is rejected with ArgumentNullException when
            // null, so later members use them without checks.
            Type = type ??
                   throw new ArgumentNullException(nameof(type));
            FilePath = filePath ??
                       throw new ArgumentNullException(nameof(filePath));
            _thumbnailLoaderGate = thumbnailLoaderGate ??
                                   throw new ArgumentNullException(nameof(thumbnailLoaderGate));
            _mediaProvider = mediaProvider ??
                             throw new ArgumentNullException(nameof(mediaProvider));
            FavoriteViewModel = favoriteViewModel ??
                                throw new ArgumentNullException(nameof(favoriteViewModel));
            PresetableViewModel = presetableViewModel ??
                                  throw new ArgumentNullException(nameof(presetableViewModel));
            Theme = theme ??
                    throw new ArgumentNullException(nameof(theme));
            _requestSource = requestSource ??
                             throw new ArgumentNullException(nameof(requestSource));
            _timeline = timeline ??
                        throw new ArgumentNullException(nameof(timeline));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ??
                                                   throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _timelineTabContainerViewModel = timelineTabContainerViewModel ??
                                             throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
        }

        public void GenerateThumbnail()
        {
            // Glyph types (blur, highlighter, pixelate, spotlight) get no generated thumbnail, so
            // no subscription or request is made for them.
            if (!HasGlyph)
            {
                // The handler is attached before the request, so a result raised during
                // GenerateCalloutBitmap is not missed.
                _thumbnailLoaderGate.CalloutThumbnailLoaded += CalloutThumbnailLoaded;
                _thumbnailLoaderGate.GenerateCalloutBitmap(FilePath, Type, ThumbnailWidth, ThumbnailHeight, _requestSource);
            }
        }

        public void GenerateThumbnail(string theme)
        {
            if (!HasGlyph)
            {
                // Same as the overload above, except that the theme string is forwarded to the
                // loader.
                _thumbnailLoaderGate.CalloutThumbnailLoaded += CalloutThumbnailLoaded;
                _thumbnailLoaderGate.GenerateCalloutBitmap(FilePath, Type, ThumbnailWidth, ThumbnailHeight, _requestSource, theme);
            }
        }

        private void CalloutThumbnailLoaded(object sender, CalloutThumbnailLoadedEventArgs e)
        {
            // Freezing makes the bitmap read-only and usable across threads; it runs for every
            // result, including results for other callouts.
            e.Thumbnail.Freeze();

            // The gate raises this event for all requests, so only a result whose file and request
            // source both match updates IconBitmap.
            if (FilePath == e.File && _requestSource == e.RequestSource)
            {
                IconBitmap = e.Thumbnail;
            }
        }

        public void Unsubscribe()
        {
            // Detaches the handler from the shared gate; while it stays attached, the gate's event
            // keeps this instance reachable.
            _thumbnailLoaderGate.CalloutThumbnailLoaded -= CalloutThumbnailLoaded;
        }

        public CalloutStyle Style { get; private set; }

        public string FilePath { get; private set; }

        /// <summary>
        /// What the callouts panel shows of a callout with no tool tip.
        /// </summary>
        public string FileName => System.IO.Path.GetFileName(FilePath);

        public string Type { get; private set; }

        /// <summary>
        /// Matches the def type strings of the glyph-based family by exact, case-sensitive
        /// comparison.
        /// </summary>
        public bool HasGlyph => Type == "TypeWinHighlighter" ||
                                Type == "TypeWinPixelate" ||
                                Type == "TypeWinSpotlight" ||
                                Type == "TypeWinBlur";

        public BitmapSource IconBitmap
        {
            get => _iconBitmap;
            set => SetProperty(ref _iconBitmap, value);
        }

        public CalloutCategory Category { get; private set; }

        public bool ShouldShow
        {
            get => _ShouldShow;
            set => SetProperty(ref _ShouldShow, value);
        }

        /// <summary>
        /// Looked up from the type string on each read.
        /// </summary>
        public string ToolTip => ToolTipHelper.GetToolTipForCalloutDef(Type);

        /// <summary>
        /// Maps a def type string back to a CalloutType for analytics. For example, "remix" with
        /// CalloutCategory.CalloutWith gives MotionWithBackground, while strings not listed here,
        /// or "remix" with any other category, give None.
        /// </summary>
        private static CalloutType GetCalloutType(string type, CalloutCategory category)
        {
            var calloutType = CalloutType.None;
            switch (type)
            {
                case "TypeWinSVG":
                    calloutType = CalloutType.SVG;
                    break;
                case "TypeWinBlur":
                    calloutType = CalloutType.Blur;
                    break;
                case "TypeWinHighlighter":
                    calloutType = CalloutType.Highlighter;
                    break;
                case "TypeWinSpotlight":
                    calloutType = CalloutType.Spotlight;
                    break;
                case "TypeWinKey":
                    calloutType = CalloutType.Key;
                    break;
                case "remix":
                    switch (category)
                    {
                        case CalloutCategory.Callout:
                            calloutType = CalloutType.MotionWithShadow;
                            break;
                        case CalloutCategory.CalloutWith:
                            calloutType = CalloutType.MotionWithBackground;
                            break;
                        case CalloutCategory.CalloutWithout:
                            calloutType = CalloutType.MotionWithGlow;
                            break;
                    }
                    break;
            }
            return calloutType;
        }

        public void AddToTimelineAtPlayhead()
        {
            // The callout goes to the mixer of the currently active media host, with the theme ID
            // passed as a string.
            _timeline.AddCalloutToTimeline(_timelineTabContainerViewModel.ActiveMediaHost.MixerId,
                                           FilePath, Type, Theme.Id.ToString());
            _editingAnalyticsEventTrackerTracker.AddedAnnotation(GetCalloutType(Type, Category));
        }

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public ICommand AddToTimelineAtPlayheadCommand =>
            _addToTimelineAtPlayheadCommand ?? (_addToTimelineAtPlayheadCommand = new RelayCommand(AddToTimelineAtPlayhead));

        public ICommand ReplaceSelectedMediaOnTimelineWithCalloutCommand =>
            _replaceMediaOnTimelineWithCalloutCommand ??
            (_replaceMediaOnTimelineWithCalloutCommand = new RelayCommand(
                ReplaceSelectedMediaOnTimelineWithCallout,
                () => _mediaProvider.SelectedMedia().Count == 1 && !_mediaProvider.SelectedMedia().First().IsInternalRevMedia));

        private void ReplaceSelectedMediaOnTimelineWithCallout()
        {
            // Unlike AddToTimelineAtPlayhead, no mixer ID is passed; the timeline acts on its own
            // current selection.
            _timeline.ReplaceSelectedMediaOnTimelineWithCallout(FilePath, Type, Theme.Id.ToString());
            _editingAnalyticsEventTrackerTracker.AddedAnnotation(GetCalloutType(Type, Category));
        }
    }
}
