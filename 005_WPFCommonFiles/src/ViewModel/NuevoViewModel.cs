/*
 * Holds the editable video output and encoding settings and keeps them consistent with each other
 * and with a backend reached through INuevo. The backend pushes restrictions and saved values
 * through the InitNuevoUI event, and InitUIHandler loads them while _isInitializingControls is set
 * so the setters skip their dimension coupling. After loading, each setter raises change
 * notifications and may recompute dependent values, such as the embed height from the embed width,
 * the caption-under-video size limits, or the searchable and controller options. Some setters ask
 * the backend for a caption area proportion, control bar height, valid bitrate or valid
 * dimensions, and the answers come back through event handlers that write them into properties.
 * When the backend raises RequestNuevoUIUpdate, the current values are copied into a
 * NuevoValueBundle and handed back, while the IDataErrorInfo indexer supplies per-property
 * validation messages.
 */
using InteropDependencies.Nuevo;
using NeverTranslateNS;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Extensions;

namespace WPFCommonFiles.ViewModel
{

    /// <summary>
    /// Bound directly by the settings view: simple values live in backing fields with change
    /// notification, lookup lists feed selectors, and the string indexer reports a validation
    /// message per property name.
    /// </summary>
    public class NuevoViewModel : ViewModelBase, IDataErrorInfo
    {

        /// <summary>
        /// Tells CoerceSearchable which of the three features that can make output searchable was
        /// just toggled, so it can decide whether to bring back the earlier Searchable choice.
        /// </summary>
        private enum SearchableFeatureChange
        {
            TableOfContents,
            Captions,
            ScreenText
        };

        // We are defining the various theme. This theme can be used to figure out which set of
        // Nuevo settings and properties needs to be displayed.
        #region Nuevo Theme

        public class NuevoThemeItem
        {
            /// <summary>
            /// Label-and-value pair for a selector; the other nested item classes have the same
            /// shape, and the lists this view model exposes are filled with such pairs in
            /// InitializeCollections.
            /// </summary>
            public string DisplayName { get; set; }

            public NuevoOutputTheme Value { get; set; }
        }

        #endregion

        // This property defines the possible actions once the video ends.

        #region End Action Types

        public class ThumbnailTypeItem
        {
            public string DisplayName { get; set; }

            public ThumbnailType Value { get; set; }
        }

        public class EndActionItem
        {
            public string DisplayName { get; set; }

            public EndActionType Value { get; set; }
        }

        #endregion

        // Encoding mode.

        #region Encode Mode

        public class EncodeModeItem
        {
            public string DisplayName { get; set; }

            public EncodingMode Value { get; set; }
        }

        #endregion

        #region Encode Profile

        public class EncodeProfileItem
        {
            public string DisplayName { get; set; }

            public H264Profile Value { get; set; }
        }

        #endregion

        #region Encode Level

        public class EncodeLevelItem
        {
            public string DisplayName { get; set; }

            public H264Level Value { get; set; }
        }

        #endregion

        #region Audio Encoding Bitrate

        public class AudioBitrateItem
        {
            public string DisplayName { get; set; }

            public AudioOutputBitrate Value { get; set; }
        }

        #endregion

        #region Closed Captioning

        public class ClosedCaptionItem
        {
            public string DisplayName { get; set; }

            public ClosedCaptionType Value { get; set; }
        }

        #endregion

        #region Skip Durations

        public class SkipDurationItem
        {
            public string DisplayName { get; set; }

            /// <summary>
            /// Holds the same number that InitializeCollections formats into the label, so the
            /// bound SkipDuration receives a plain integer such as 15.
            /// </summary>
            public int Value { get; set; }
        }

        #endregion

        #region TOC Info

        public class TOCPositionItem
        {
            public string DisplayName { get; set; }

            public TOCPosition Value { get; set; }
        }

        #endregion

        // Smart Player theme

        #region Smart Player Theme

        public class SmartPlayerThemeItem
        {
            public string DisplayName { get; set; }

            public SmartPlayerTheme Value { get; set; }
        }

        #endregion

        #region Marker Display

        public class MarkerDisplayItem
        {
            public string DisplayName { get; set; }

            public MarkerDisplay Value { get; set; }
        }

        #endregion

        #region ColorConversionMode Enum

        public class ColorConversionModeDisplayItem
        {
            public string DisplayName { get; set; }

            public ColorConversionMode Value { get; set; }
        }

        #endregion

        /// <summary>
        /// Comparison tolerances for trivial floating point values.
        ///
        /// The tolerance for floating point values in Nuevo_FFMpeg uses the equality
        /// operator (==) in a few places.  This will resolve in trivial cases.  0.01% error
        /// should also be used rather than abitrarily small numbers (such as 0.0001).
        ///
        /// Both of these should be fixed in Nuevo_FFMpeg, but as an added level of
        /// safety, we ensure that a buffer is added to the values given by the core.
        /// Since a discrepancy of 1 when dealing with things such as the video width
        /// will cause a great degree of error, Floor and Ceiling should be used as well.
        /// </summary>
        private const double epsilon = 0.01;

        /////////////////////////////////////
        // Inputs from other components
        ////////////////////////////////////

        // Our interface to the backend.
        private readonly INuevo _nuevo;

        /// <summary>
        /// Starts true so any setter reached before the first InitUIHandler call skips aspect-ratio
        /// coupling, caption layout recalculation and warning updates; InitUIHandler clears it once
        /// every saved value is loaded.
        /// </summary>
        private bool _isInitializingControls = true;

        #region Output Screen Board

        /// <summary>
        /// Both selector lists are filled once by InitializeCollections from the constructor.
        /// </summary>
        public ObservableCollection<ThumbnailTypeItem> StartScreenThumbnailTypeList { get; } = new ObservableCollection<ThumbnailTypeItem>();

        public ObservableCollection<EndActionItem> EndActionList { get; } = new ObservableCollection<EndActionItem>();

        private NuevoDisplayMode _displayMode;
        /// <summary>
        /// Set only around CoerceControllerOptions in the ProduceWithController setter, making
        /// CoerceSearchable return early while the controller options are switched as a group.
        /// </summary>
        private bool _suppressSearchableChanges;
        private NuevoOutputTheme _nuevoTheme;
        private bool _autoHideControls;
        private bool _pauseAtStart;
        private ThumbnailType _startScreenThumbnailType;
        private string _startScreenThumbnailFileLocation;
        private EndActionType _endAction;
        private string _endActionGoToUrlLocation;
        private HostedSmartPlayerType _hostedSmartPlayer;
        private bool _hostedSmartPlayerEnabled;
        private ICommand _hostedSmartPlayerLearnMoreCommand;

        /// <summary>
        /// Besides its own name, notifies the three read-only properties derived from the mode so
        /// bound views re-evaluate them.
        /// </summary>
        public NuevoDisplayMode DisplayMode
        {
            get { return _displayMode; }
            set
            {
                _displayMode = value;
                OnPropertyChanged("DisplayMode");
                OnPropertyChanged("IsScreencastPath");
                OnPropertyChanged("IsPresetPath");
                OnPropertyChanged("ShowCaptionUnderVideoWarning");
            }
        }

        /// <summary>
        /// These derived flags hold no state of their own and rely on the DisplayMode setter
        /// raising their names when the mode changes.
        /// </summary>
        public bool IsScreencastPath => DisplayMode == NuevoDisplayMode.Screencast;

        public bool IsPresetPath => DisplayMode == NuevoDisplayMode.Preset;

        private bool _produceWithController = true;

        public bool ProduceWithController
        {
            get
            {
                return _produceWithController;
            }
            set
            {
                _produceWithController = value;
                // The controller preview image follows the flag and is cleared when the controller
                // is off.
                UpdateControllerBitmapSource();
                // Searchable coercion is suppressed while the option group is switched, because
                // CoerceControllerOptions sets TableOfContents and Captions one at a time and each
                // would otherwise run CoerceSearchable on a half-updated state;
                // CoerceControllerOptions handles Searchable itself.
                _suppressSearchableChanges = true;
                CoerceControllerOptions();
                _suppressSearchableChanges = false;
                OnPropertyChanged("ProduceWithController");
                // CanHaveOptions depends on this flag and on the display mode, so it is re-raised
                // here.
                OnPropertyChanged("CanHaveOptions");
            }
        }

        public NuevoOutputTheme NuevoTheme
        {
            get { return _nuevoTheme; }
            set
            {
                _nuevoTheme = value;
                UpdateControllerBitmapSource();
                // Only with captions under the video, outside the preset path and after loading,
                // does a theme change resize the embed, because in that layout the controller
                // height is part of the embed height.
                if (IsClosedCaptionsUnderVideo && !IsPresetPath && !_isInitializingControls)
                {
                    // The subtract, request, add sequence swaps the old theme's control bar height
                    // for whatever ControlBarHeight holds after the request returns; the
                    // UpdateControllerHeight handler is where the answer is written. For example,
                    // 480 with a 30-pixel bar drops to 450 and, if the new bar is 40, ends at 490.
                    _embedHeight -= ControlBarHeight;
                    _nuevo.RequestControllerHeight(NuevoTheme);
                    _embedHeight += ControlBarHeight;

                    // The adjusted height is clamped to the active limits, which may unlock the
                    // embed aspect ratio; the backing field is written directly so the EmbedHeight
                    // setter's width coupling does not run.
                    _embedHeight = ClampHeight(_embedHeight);
                    OnPropertyChanged("EmbedHeight");
                }

                OnPropertyChanged("NuevoTheme");
                // The derived limits depend on ControlBarHeight, so they are recomputed after the
                // theme change.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public bool AutoHideControls
        {
            get { return _autoHideControls; }
            set
            {
                _autoHideControls = value;
                OnPropertyChanged("AutoHideControls");
                OnPropertyChanged("AutoHideControlsCheckboxValue");
            }
        }

        /// <summary>
        /// Shows unchecked while captions are under the video and ignores writes in that state,
        /// leaving the stored AutoHideControls untouched so it shows again when the layout changes
        /// back. Captions and ClosedCaptioning re-raise this name.
        /// </summary>
        public bool AutoHideControlsCheckboxValue
        {
            get
            {
                return (AutoHideControls && !IsClosedCaptionsUnderVideo);
            }
            set
            {
                if (!IsClosedCaptionsUnderVideo)
                {
                    AutoHideControls = value;
                }
            }
        }

        public bool PauseAtStart
        {
            get { return _pauseAtStart; }
            set
            {
                _pauseAtStart = value;
                OnPropertyChanged("PauseAtStart");
            }
        }

        public ThumbnailType StartScreenThumbnailType
        {
            get { return _startScreenThumbnailType; }
            set
            {
                _startScreenThumbnailType = value;
                OnPropertyChanged("StartScreenThumbnailType");
                OnPropertyChanged("IsChooseFileStartScreen");
            }
        }

        /// <summary>
        /// True only for the ThumbnailFile choice; the StartScreenThumbnailType setter re-raises
        /// this name.
        /// </summary>
        public bool IsChooseFileStartScreen => StartScreenThumbnailType == ThumbnailType.ThumbnailFile;

        public string StartScreenThumbnailFileLocation
        {
            get { return _startScreenThumbnailFileLocation; }
            set
            {
                _startScreenThumbnailFileLocation = value;
                OnPropertyChanged("StartScreenThumbnailFileLocation");
            }
        }

        public EndActionType EndAction
        {
            get { return _endAction; }
            set
            {
                _endAction = value;
                OnPropertyChanged("EndAction");
                OnPropertyChanged("IsGoToUrlEndAction");
            }
        }

        /// <summary>
        /// True only when the end action is GotoUrl, the one case that uses
        /// EndActionGoToUrlLocation.
        /// </summary>
        public bool IsGoToUrlEndAction => EndAction == EndActionType.GotoUrl;

        public string EndActionGoToUrlLocation
        {
            get { return _endActionGoToUrlLocation; }
            set
            {
                _endActionGoToUrlLocation = value;
                OnPropertyChanged("EndActionGoToUrlLocation");
            }
        }

        /// <summary>
        /// Uses the base class SetProperty helper, unlike most setters here, which assign the field
        /// and notify by hand.
        /// </summary>
        public HostedSmartPlayerType HostedSmartPlayer
        {
            get { return _hostedSmartPlayer; }
            set { SetProperty(ref _hostedSmartPlayer, value, nameof(HostedSmartPlayer)); }
        }

        /// <summary>
        /// Delegates straight to the backend; the view model keeps no state for it.
        /// </summary>
        private void HostedSmartPlayerLearnMore()
        {
            _nuevo.LaunchHostedSmartPlayerLearnMore();
        }

        public bool HostedSmartPlayerEnabled
        {
            get { return _hostedSmartPlayerEnabled; }
            set
            {
                // ShowHostedSmartPlayerOptions is re-raised only when SetProperty reports that the
                // stored value actually changed.
                if (SetProperty(ref _hostedSmartPlayerEnabled, value, nameof(HostedSmartPlayerEnabled)))
                {
                    OnPropertyChanged("ShowHostedSmartPlayerOptions");
                }
            }
        }

        /// <summary>
        /// Hidden on the screencast path even when hosting is enabled.
        /// </summary>
        public bool ShowHostedSmartPlayerOptions => !IsScreencastPath && HostedSmartPlayerEnabled;

        public ICommand HostedSmartPlayerLearnMoreCommand
        {
            get
            {
                // The command is built on first read and cached in the field; its can-execute
                // predicate always returns true.
                return _hostedSmartPlayerLearnMoreCommand ?? (_hostedSmartPlayerLearnMoreCommand =
                    new RelayCommand(
                        HostedSmartPlayerLearnMore,
                        () => { return true; }
                    )
               );
            }
        }

        #endregion

        #region Video Screen Board

        private bool _suppressAspectRatioCalculation;

        /// <summary>
        /// When true, the EmbedWidth, EmbedHeight, VideoWidth and VideoHeight setters store the
        /// value as given, skipping aspect-ratio coupling and the caption-under-video
        /// recalculation.
        /// </summary>
        public bool SuppressAspectRatioCalculation
        {
            get { return _suppressAspectRatioCalculation; }
            set
            {
                _suppressAspectRatioCalculation = value;
                OnPropertyChanged("SuppressAspectRatioCalculation");
            }
        }

        #region Dimensions

        /// <summary>
        /// Last video dimensions taken as valid: copied from VideoWidth and VideoHeight when
        /// loading and replaced whenever the backend raises UpdateValidDimensions.
        /// </summary>
        private int _validWidth;

        public int ValidWidth
        {
            get { return _validWidth; }
            set
            {
                _validWidth = value;
                OnPropertyChanged("ValidWidth");
            }
        }

        private int _validHeight;

        public int ValidHeight
        {
            get { return _validHeight; }
            set
            {
                _validHeight = value;
                OnPropertyChanged("ValidHeight");
            }
        }

        /// <summary>
        /// Copied from EmbedWidth and EmbedHeight when loading; nothing else in this class writes
        /// the two valid embed values.
        /// </summary>
        private int _validEmbedWidth;

        public int ValidEmbedWidth
        {
            get { return _validEmbedWidth; }
            set
            {
                _validEmbedWidth = value;
                OnPropertyChanged("ValidEmbedWidth");
            }
        }

        private int _validEmbedHeight;

        public int ValidEmbedHeight
        {
            get { return _validEmbedHeight; }
            set
            {
                _validEmbedHeight = value;
                OnPropertyChanged("ValidEmbedHeight");
            }
        }

        private int _embedWidth;
        private int _embedHeight;
        private int _videoWidth;
        private int _videoHeight;
        private int _minimumWidth;
        private int _minimumHeight;
        private int _minimumQuizOrTOCWidth;

        /// <summary>
        /// The four CaptionsUnderVideo limits are outputs of UpdateCaptionsUnderVideoRestrictions
        /// and bound the embed size while captions are shown under the video.
        /// </summary>
        private int _minimumEmbedWidthCaptionsUnderVideo;

        private int _maximumEmbedWidthCaptionsUnderVideo;

        private int _minimumEmbedHeightCaptionsUnderVideo;

        private int _maximumEmbedHeightCaptionsUnderVideo;
        private int _minimumQuizOrTOCHeight;
        private int _maximumWidth;
        private int _maximumHeight;
        /// <summary>
        /// Embed width divided by embed height, or by the video-only portion of that height when
        /// captions are under the video outside the preset path; a zero value turns off the
        /// coupling in the EmbedWidth and EmbedHeight setters.
        /// </summary>
        private double _embedAspectRatio;
        /// <summary>
        /// Video width divided by height, captured when IsVideoAspectRatioLocked is switched on; a
        /// zero value turns off the coupling in the VideoWidth and VideoHeight setters.
        /// </summary>
        private double _videoAspectRatio;
        private bool _isAutoCalculateEmbedDimensions;
        private bool _isUsingEditingDimensions;
        /// <summary>
        /// Height of the caption strip as a fraction of the video-only height, so an embed around a
        /// video h pixels tall is h * (1 + proportion) + control bar; supplied by the backend and
        /// reset to zero when captions leave the under-video layout.
        /// </summary>
        private double _embedCaptionAreaProportion;
        /// <summary>
        /// Controller height that sits below the caption strip in the under-video layout; written
        /// by the UpdateControllerHeight handler and reset to zero when that layout is left.
        /// </summary>
        private int _controlBarHeight;
        private bool _hasHotspots;
        private int _hotspotFrameRateMin;

        /// <summary>
        /// Adds epsilon before rounding down so a computed value just below a whole number still
        /// lands on it: 299.995 gives 300, while 299.9 stays 299. The checked cast throws
        /// OverflowException for results outside the int range instead of wrapping.
        /// </summary>
        private static int Floor(double value)
        {
            return checked((int)Math.Floor(value + epsilon));
        }

        /// <summary>
        /// Adds epsilon before Math.Round, whose default rule sends exact halves to the even
        /// neighbour: 358.5 becomes 358.51 and rounds to 359, where plain Math.Round would give
        /// 358. Overflow throws through the checked cast.
        /// </summary>
        private static int Round(double value)
        {
            return checked((int)Math.Round(value + epsilon));
        }

        /// <summary>
        /// Subtracts epsilon before rounding up so a value just above a whole number is not pushed
        /// to the next one: 200.005 gives 200, while 200.1 gives 201.
        /// </summary>
        private static int Ceiling(double value)
        {
            return checked((int)Math.Ceiling(value - epsilon));
        }

        public int EmbedWidth
        {
            get { return _embedWidth; }
            set
            {
                // Coupling runs only with the embed ratio locked, a nonzero ratio, loading
                // finished and suppression off; otherwise the width is stored on its own.
                if (_isEmbedAspectRatioLocked && EmbedAspectRatio != 0 && !_isInitializingControls && !SuppressAspectRatioCalculation)
                {
                    // Example: at 16:9 (about 1.7778) a width of 640 gives 360, which is the final
                    // height unless captions are under the video.
                    var newEmbedHeight = value / EmbedAspectRatio;
                    _embedHeight = Round(newEmbedHeight);

                    // In the under-video layout the ratio covers only the video portion, so the
                    // caption strip and control bar are added on top: with proportion 0.25 and a
                    // 30-pixel bar, 360 becomes 360 + 90 + 30 = 480.
                    if (IsClosedCaptionsUnderVideo && !IsPresetPath)
                    {
                        // The difference in height is caused by the space under the video for the closed captions,
                        // so account for it.
                        var newHeight = newEmbedHeight + (newEmbedHeight * EmbedCaptionAreaProportion) + ControlBarHeight;

                        // A result within epsilon above the maximum, or below the minimum, snaps
                        // to that limit so an edge width yields the edge height instead of a value
                        // one pixel outside; with a maximum of 480, 480.004 floors to 480 and 480
                        // is kept.
                        if ((newHeight > MaximumEmbedHeightCaptionsUnderVideo) && (Floor(newHeight) == MaximumEmbedHeightCaptionsUnderVideo))
                        {
                            _embedHeight = MaximumEmbedHeightCaptionsUnderVideo;
                        }
                        else if ((newHeight < MinimumEmbedHeightCaptionsUnderVideo) && (Ceiling(newHeight) == MinimumEmbedHeightCaptionsUnderVideo))
                        {
                            _embedHeight = MinimumEmbedHeightCaptionsUnderVideo;
                        }
                        else
                        {
                            _embedHeight = Round(newHeight);
                        }
                    }

                    // Keeps the height from going negative; only the height is announced here
                    // because its backing field was written directly.
                    _embedHeight = Math.Max(_embedHeight, 0);
                    OnPropertyChanged("EmbedHeight");
                }

                // The width itself is stored and announced after any coupled height.
                _embedWidth = value;
                OnPropertyChanged("EmbedWidth");
            }
        }

        public int EmbedHeight
        {
            get { return _embedHeight; }
            set
            {
                // Same gate as in EmbedWidth; without it the height is stored alone.
                if (_isEmbedAspectRatioLocked && EmbedAspectRatio != 0 && !_isInitializingControls && !SuppressAspectRatioCalculation)
                {
                    if (IsClosedCaptionsUnderVideo && !IsPresetPath)
                    {
                        // Example: 480 with a 30-pixel bar and proportion 0.25 leaves (480 - 30) /
                        // 1.25 = 360 of video, and 360 * 1.7778 gives a width of 640.
                        var newEmbedWidth = GetEmbedHeightVideoPortion(value) * EmbedAspectRatio;

                        // Widths within epsilon of a limit snap to it, mirroring the height
                        // snapping in EmbedWidth.
                        if ((newEmbedWidth > MaximumEmbedWidthCaptionsUnderVideo) && (Floor(newEmbedWidth) == MaximumEmbedWidthCaptionsUnderVideo))
                        {
                            _embedWidth = MaximumEmbedWidthCaptionsUnderVideo;
                        }
                        else if ((newEmbedWidth < MinimumEmbedWidthCaptionsUnderVideo) && (Ceiling(newEmbedWidth) == MinimumEmbedWidthCaptionsUnderVideo))
                        {
                            _embedWidth = MinimumEmbedWidthCaptionsUnderVideo;
                        }
                        else
                        {
                            _embedWidth = Round(newEmbedWidth);
                        }
                    }
                    else
                    {
                        // Without captions under the video, or on the preset path, the ratio
                        // applies to the full embed height: 360 * 1.7778 rounds to 640.
                        _embedWidth = Round((double)value * EmbedAspectRatio);
                    }

                    _embedWidth = Math.Max(_embedWidth, 0);
                    OnPropertyChanged("EmbedWidth");
                }

                // The height is stored and announced after any coupled width.
                _embedHeight = value;
                OnPropertyChanged("EmbedHeight");
            }
        }

        /// <summary>
        /// Undoes the under-video layout formula by removing the control bar and dividing out the
        /// caption strip: with a 30-pixel bar and proportion 0.25, 480 gives 360; with both at zero
        /// the height comes back unchanged.
        /// </summary>
        public double GetEmbedHeightVideoPortion(int nEmbedHeight)
        {
            return (nEmbedHeight - ControlBarHeight) / (1 + EmbedCaptionAreaProportion);
        }

        /// <summary>
        /// Uses the current EmbedHeight; callers read it before asking the backend for new layout
        /// values, so it reflects the layout that produced that height.
        /// </summary>
        public double GetEmbedHeightVideoPortion()
        {
            return GetEmbedHeightVideoPortion(EmbedHeight);
        }

        /// <summary>
        /// Given a beginner smart player height, clamp this height to
        /// fit within the given min or max boundaries of the smart player
        /// (MinimumHeight/MaximumHeight, or MinimumEmbedHeightCaptionsUnderVideo/MaximumEmbedHeightCaptionsUnderVideo).
        /// If the height has to be modified, the aspect ratio will be unlocked.
        /// </summary>
        /// <param name="nHeight">Height to clamp</param>
        /// <returns>New height with constraints applied</returns>
        public int ClampHeight(int nHeight)
        {
            // Starts from the plain limits; these are swapped for the derived caption-under-video
            // limits whenever captions are under the video, whatever the display path.
            var nMinimumHeight = MinimumHeight;
            var nMaximumHeight = MaximumHeight;
            // Use the minimum possible height, since if the captions are on the right, the height would just be vertically lengthened.
            if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo)
            {
                nMinimumHeight = MinimumEmbedHeightCaptionsUnderVideo;
                nMaximumHeight = MaximumEmbedHeightCaptionsUnderVideo;
            }

            // With limits 200 and 1080, 1200 becomes 1080 and 150 becomes 200, while 720 passes
            // through unchanged.
            var nConstrainedHeight = nHeight.Clamp(nMinimumHeight, nMaximumHeight);

            if (nConstrainedHeight != nHeight)
            {
                // Any change unlocks the embed ratio through the property, so the view sees the
                // unlock and the derived limits are recomputed; the returned height then no longer
                // follows a locked ratio.
                if (_isEmbedAspectRatioLocked)
                {
                    IsEmbedAspectRatioLocked = false;
                }
            }

            return nConstrainedHeight;
        }

        public int VideoWidth
        {
            get { return _videoWidth; }
            set
            {
                // With the video ratio locked, the height is truncated from width / ratio and made
                // even by dropping one, but never below 2. Example: 1002 at 16:9 gives 563.625,
                // truncated to 563, which is odd and becomes 562.
                if (IsVideoAspectRatioLocked && VideoAspectRatio != 0 && !_isInitializingControls && !SuppressAspectRatioCalculation)
                {
                    _videoHeight = (int)(value / VideoAspectRatio);
                    if (_videoHeight % 2 == 1)
                    {
                        // Don't let it be 0! It can't be zero at all, so we can't decrement it without checking it.
                        _videoHeight = Math.Max(2, _videoHeight - 1);
                    }
                    OnPropertyChanged("VideoHeight");
                }

                _videoWidth = value;
                OnPropertyChanged("VideoWidth");

                // In the under-video layout the embed height is rebuilt around the video portion
                // of the current embed height: the portion is read first, the backend is asked for
                // a caption proportion for the new video size, and the sum uses whatever
                // EmbedCaptionAreaProportion holds when the request returns. Assigning EmbedHeight
                // through the property lets a locked embed ratio adjust the width too.
                if (IsClosedCaptionsUnderVideo && !_isInitializingControls && !SuppressAspectRatioCalculation)
                {
                    // This is the portion of the height devoted to video only.
                    var videoHeight = GetEmbedHeightVideoPortion();

                    // Ask NuevoCommon to recalculate the caption content area portion.
                    _nuevo.RequestCaptionAreaProportion(_videoWidth, _videoHeight);

                    // Set the embed height using the video height and caption portion.
                    EmbedHeight = ClampHeight(Round(videoHeight + (videoHeight * EmbedCaptionAreaProportion) + ControlBarHeight));
                }
            }
        }

        public int VideoHeight
        {
            get { return _videoHeight; }
            set
            {
                // Mirror of VideoWidth: 562 at 16:9 gives 999.1, truncated to 999, which is odd
                // and becomes 998.
                if (IsVideoAspectRatioLocked && VideoAspectRatio != 0 && !_isInitializingControls && !SuppressAspectRatioCalculation)
                {
                    _videoWidth = (int)(value * VideoAspectRatio);
                    if (_videoWidth % 2 == 1)
                    {
                        // Don't let it be 0! It can't be zero at all, so we can't decrement it without checking it.
                        _videoWidth = Math.Max(2, _videoWidth - 1);
                    }
                    OnPropertyChanged("VideoWidth");
                }

                _videoHeight = value;
                OnPropertyChanged("VideoHeight");

                // Same under-video rebuild as in VideoWidth, so changing either video dimension
                // keeps the embed height in step.
                if (IsClosedCaptionsUnderVideo && !_isInitializingControls && !SuppressAspectRatioCalculation)
                {
                    // This is the portion of the height devoted to video only.
                    var nVideoHeight = GetEmbedHeightVideoPortion();

                    // Ask NuevoCommon to recalculate the caption content area portion.
                    _nuevo.RequestCaptionAreaProportion(_videoWidth, _videoHeight);

                    // Set the embed height using the video height and caption portion.
                    EmbedHeight = ClampHeight(Round(nVideoHeight + (nVideoHeight * EmbedCaptionAreaProportion) + ControlBarHeight));
                }
            }
        }

        public int MinimumWidth
        {
            get { return _minimumWidth; }
            set
            {
                _minimumWidth = value;
                OnPropertyChanged("MinimumWidth");
                // Each plain limit setter, the maximums included, recomputes the derived
                // caption-under-video limits, since those start from these values.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public int MinimumHeight
        {
            get { return _minimumHeight; }
            set
            {
                _minimumHeight = value;
                OnPropertyChanged("MinimumHeight");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public int MinimumQuizOrTOCWidth
        {
            get { return _minimumQuizOrTOCWidth; }
            set
            {
                _minimumQuizOrTOCWidth = value;
                OnPropertyChanged("MinimumQuizOrTOCWidth");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public int MinimumEmbedWidthCaptionsUnderVideo
        {
            get { return _minimumEmbedWidthCaptionsUnderVideo; }
            set
            {
                // The four derived limits only store and notify; they are written by
                // UpdateCaptionsUnderVideoRestrictions and read by ClampHeight, the embed setters
                // and validation.
                _minimumEmbedWidthCaptionsUnderVideo = value;
                OnPropertyChanged("MinimumEmbedWidthCaptionsUnderVideo");
            }
        }

        public int MaximumEmbedWidthCaptionsUnderVideo
        {
            get { return _maximumEmbedWidthCaptionsUnderVideo; }
            set
            {
                _maximumEmbedWidthCaptionsUnderVideo = value;
                OnPropertyChanged("MaximumEmbedWidthCaptionsUnderVideo");
            }
        }

        public int MinimumEmbedHeightCaptionsUnderVideo
        {
            get { return _minimumEmbedHeightCaptionsUnderVideo; }
            set
            {
                _minimumEmbedHeightCaptionsUnderVideo = value;
                OnPropertyChanged("MinimumEmbedHeightCaptionsUnderVideo");
            }
        }

        public int MaximumEmbedHeightCaptionsUnderVideo
        {
            get { return _maximumEmbedHeightCaptionsUnderVideo; }
            set
            {
                _maximumEmbedHeightCaptionsUnderVideo = value;
                OnPropertyChanged("MaximumEmbedHeightCaptionsUnderVideo");
            }
        }

        public int MinimumQuizOrTOCHeight
        {
            get { return _minimumQuizOrTOCHeight; }
            set
            {
                _minimumQuizOrTOCHeight = value;
                OnPropertyChanged("MinimumQuizOrTOCHeight");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public int MaximumWidth
        {
            get { return _maximumWidth; }
            set
            {
                _maximumWidth = value;
                OnPropertyChanged("MaximumWidth");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public int MaximumHeight
        {
            get { return _maximumHeight; }
            set
            {
                _maximumHeight = value;
                OnPropertyChanged("MaximumHeight");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public double EmbedAspectRatio
        {
            get { return _embedAspectRatio; }
            set
            {
                _embedAspectRatio = value;
                OnPropertyChanged("EmbedAspectRatio");
                // The derived width and height limits are scaled by this ratio, so a new ratio
                // recomputes them.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public double VideoAspectRatio
        {
            get { return _videoAspectRatio; }
            set
            {
                // Read by the video dimension setters; unlike EmbedAspectRatio it does not feed
                // the derived limits.
                _videoAspectRatio = value;
                OnPropertyChanged("VideoAspectRatio");
            }
        }

        /// <summary>
        /// Both locks start on; the embed ratio changes only when its lock is set with a nonzero
        /// height or when the backend supplies valid embed dimensions, and the video ratio only
        /// when its lock is set.
        /// </summary>
        private bool _isEmbedAspectRatioLocked = true;
        private bool _isVideoAspectRatioLocked = true;

        public bool IsEmbedAspectRatioLocked
        {
            get { return _isEmbedAspectRatioLocked; }
            set
            {
                _isEmbedAspectRatioLocked = value;
                OnPropertyChanged("IsEmbedAspectRatioLocked");
                // Locking captures the current shape as the ratio; a zero EmbedHeight skips this,
                // which avoids a division by zero and keeps the previous ratio.
                if (value && EmbedHeight != 0)
                {
                    if (IsClosedCaptionsUnderVideo && !IsPresetPath)
                    {
                        // This is the portion of the height devoted to video only.
                        var nVideoHeight = GetEmbedHeightVideoPortion();
                        // In the under-video layout the ratio is taken against the video portion
                        // only: 640 wide at height 480 with bar 30 and proportion 0.25 gives 640 /
                        // 360, about 1.7778.
                        EmbedAspectRatio = (double)EmbedWidth / (double)nVideoHeight;
                    }
                    else
                    {
                        EmbedAspectRatio = (double)EmbedWidth / (double)EmbedHeight;
                    }
                }
                // Runs for unlocking too, since the ratio-based bounds in the derived limits apply
                // only while the ratio is locked.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public bool IsAutoCalculateEmbedDimensions
        {
            get
            {
                return _isAutoCalculateEmbedDimensions;
            }
            set
            {
                // Turning automatic embed sizing off while a table of contents or quiz is on, with
                // an embed below their minimum, asks the backend for valid embed dimensions for
                // the current video size; the answer comes through
                // UpdateValidEmbedDimensionsHandler, which resets ratio, width and height.
                if (!value) //unchecking the auto-resize checkbox
                {
                    if (TableOfContents || Quizzing)
                    {
                        if (EmbedWidth < MinimumQuizOrTOCWidth || EmbedHeight < MinimumQuizOrTOCHeight)
                        {
                            _nuevo.RequestValidEmbedDimensions(VideoWidth, VideoHeight);
                        }
                    }
                }
                _isAutoCalculateEmbedDimensions = value;
                OnPropertyChanged("IsAutoCalculateEmbedDimensions");
            }
        }

        public bool IsVideoAspectRatioLocked
        {
            get { return _isVideoAspectRatioLocked; }
            set
            {
                _isVideoAspectRatioLocked = value;
                OnPropertyChanged("IsVideoAspectRatioLocked");
                // The ratio is captured only when locking with a nonzero height; unlocking keeps
                // the old ratio, but the video setters stop using it.
                if (value && VideoHeight != 0)
                {
                    VideoAspectRatio = (double)VideoWidth / (double)VideoHeight;
                }
            }
        }

        public bool IsUsingEditingDimensions
        {
            get { return _isUsingEditingDimensions; }
            set 
            {
                // Switching back to the original dimensions re-announces VideoWidth and
                // VideoHeight before the flag changes, so bindings re-read and revalidate them.
                if (!value) //Set back to "using original dimension"
                {
                    OnPropertyChanged("VideoWidth");
                    OnPropertyChanged("VideoHeight");
                }
                _isUsingEditingDimensions = value;
                OnPropertyChanged("IsUsingEditingDimensions");
            }
        }

        public double EmbedCaptionAreaProportion
        {
            get { return _embedCaptionAreaProportion; }
            set
            {
                _embedCaptionAreaProportion = value;
                OnPropertyChanged("EmbedCaptionAreaProportion");
                // The derived limits include the caption strip, so they are recomputed whenever
                // the proportion changes.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public int ControlBarHeight
        {
            get { return _controlBarHeight; }
            set
            {
                _controlBarHeight = value;
                OnPropertyChanged("ControlBarHeight");
                // The derived height limits include the control bar, so they are recomputed
                // whenever it changes.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        #endregion

        #region Hotspots

        public bool HasHotspots
        {
            get { return _hasHotspots; }
            set
            {
                _hasHotspots = value;
                OnPropertyChanged("HasHotspots");
                updateShowHotspotWarning();
            }
        }

        public int HotspotFrameRateMin
        {
            get { return _hotspotFrameRateMin; }
            set
            {
                _hotspotFrameRateMin = value;
                OnPropertyChanged("HotspotFrameRateMin");
                updateShowHotspotWarning();
            }
        }

        /// <summary>
        /// The warning needs hotspots, a nonzero frame rate below the hotspot minimum and loading
        /// finished: 15 with a minimum of 30 shows it, while 0 never does. As InitUIHandler loads
        /// the three inputs while the flag is set, the warning stays off after loading until one of
        /// them changes.
        /// </summary>
        private void updateShowHotspotWarning()
        {
            ShowHotspotWarning = HasHotspots && FrameRate != 0 && FrameRate < HotspotFrameRateMin && !_isInitializingControls;
        }

        private bool _showHotspotWarning;

        public bool ShowHotspotWarning
        {
            get { return _showHotspotWarning; }
            set
            {
                _showHotspotWarning = value;
                OnPropertyChanged("ShowHotspotWarning");
            }
        }
        #endregion

        #endregion

        #region Frame Rate

        private int _frameRate;
        /// <summary>
        /// The range starts with the minimum above the maximum until InitUIHandler loads the real
        /// bounds from the restriction bundle.
        /// </summary>
        private int _frameRateMin = int.MaxValue;
        private int _frameRateMax = int.MinValue;
        /// <summary>
        /// Keyframe bounds used before restrictions load; KeyframeRate validation compares against
        /// these.
        /// </summary>
        private int _keyframeRateMin = 1;
        private int _keyframeRateMax = 10;

        /// <summary>
        /// Establish list of options.
        /// Do not translate "1", "2", etc.; these are numbers that the code compares to.
        /// </summary>
        public string[] FrameRateOptions { get; } = new[] { WPFElementsRes.Properties.Resources.IDS_Nuevo_Automatic, "1".NeverTranslate(), "2".NeverTranslate(), "3".NeverTranslate(), "5".NeverTranslate(), "6".NeverTranslate(), "10".NeverTranslate(), "15".NeverTranslate(), "25".NeverTranslate(), "30".NeverTranslate(), "50".NeverTranslate(), "60".NeverTranslate() };

        public int FrameRate
        {
            get { return _frameRate; }
            set
            {
                _frameRate = value;
                OnPropertyChanged("FrameRate");
                updateShowHotspotWarning();
            }
        }

        public int FrameRateMin
        {
            get { return _frameRateMin; }
            set
            {
                _frameRateMin = value;
                OnPropertyChanged("FrameRateMin");
            }
        }

        public int FrameRateMax
        {
            get { return _frameRateMax; }
            set
            {
                _frameRateMax = value;
                OnPropertyChanged("FrameRateMax");
            }
        }

        public int KeyframeRateMin
        {
            get { return _keyframeRateMin; }
            set
            {
                _keyframeRateMin = value;
                OnPropertyChanged("KeyframeRateMin");
            }
        }

        public int KeyframeRateMax
        {
            get { return _keyframeRateMax; }
            set
            {
                _keyframeRateMax = value;
                OnPropertyChanged("KeyframeRateMax");
            }
        }

        private int _keyframeRate;

        public int KeyframeRate
        {
            get { return _keyframeRate; }
            set
            {
                _keyframeRate = value;
                OnPropertyChanged("KeyframeRate");
            }
        }
        #endregion

        #region Encoding Mode

        public ObservableCollection<EncodeModeItem> EncodeModeList { get; } = new ObservableCollection<EncodeModeItem>();

        private EncodingMode _encodingMode;

        public EncodingMode EncodingMode
        {
            get { return _encodingMode; }
            set
            {
                _encodingMode = value;

                // If the encoding mode is changed to Bitrate, then the bitrate may
                // need to be valided based on the level. If it is changed to
                // Quality, then the quality does not need to be validated.
                if (value == EncodingMode.Bitrate)
                {
                    // The answer arrives through UpdateValidBitrateHandler, which only ever lowers
                    // VideoEncodeBitrate.
                    _nuevo.RequestValidBitrate(EncodingLevel);
                }

                OnPropertyChanged("EncodingMode");
                // Both derived flags depend on the mode, so they are re-raised after it changes.
                OnPropertyChanged("IsEncodingModeQuality");
                OnPropertyChanged("IsExcessiveQualitySet");
            }
        }

        #region Quality and Bitrate

        public bool IsEncodingModeQuality => EncodingMode == EncodingMode.Quality;

        /// <summary>
        /// True only in quality mode above 0.75, so exactly 0.75 stays false; VideoEncodeQuality
        /// and EncodingMode both re-raise it.
        /// </summary>
        public bool IsExcessiveQualitySet => EncodingMode == EncodingMode.Quality && VideoEncodeQuality > 0.75;

        private double _videoEncodeQuality;

        public double VideoEncodeQuality
        {
            get { return _videoEncodeQuality; }
            set
            {
                _videoEncodeQuality = value;
                OnPropertyChanged("VideoEncodeQuality");
                OnPropertyChanged("IsExcessiveQualitySet");
            }
        }

        /// <summary>
        /// The lower default reuses epsilon, so a quality of zero fails validation until the
        /// restriction bundle replaces this.
        /// </summary>
        private double _videoEncodeQualityMin = epsilon;

        public double VideoEncodeQualityMin
        {
            get { return _videoEncodeQualityMin; }
            set
            {
                _videoEncodeQualityMin = value;
                OnPropertyChanged("VideoEncodeQualityMin");
            }
        }

        private double _videoEncodeQualityMax = 1.0;

        public double VideoEncodeQualityMax
        {
            get { return _videoEncodeQualityMax; }
            set
            {
                _videoEncodeQualityMax = value;
                OnPropertyChanged("VideoEncodeQualityMax");
            }
        }

        private int _videoEncodeBitrate;

        public int VideoEncodeBitrate
        {
            get { return _videoEncodeBitrate; }
            set
            {
                _videoEncodeBitrate = value;
                OnPropertyChanged("VideoEncodeBitrate");
            }
        }

        private int _videoEncodeBitrateMin = 1;

        public int VideoEncodeBitrateMin
        {
            get { return _videoEncodeBitrateMin; }
            set
            {
                _videoEncodeBitrateMin = value;
                OnPropertyChanged("VideoEncodeBitrateMin");
            }
        }

        /// <summary>
        /// Bitrate ceiling used before restrictions arrive; the indexer rejects anything larger.
        /// </summary>
        private int _videoEncodeBitrateMax = 20_000;

        public int VideoEncodeBitrateMax
        {
            get
            {
                return _videoEncodeBitrateMax;
            }
            set
            {
                _videoEncodeBitrateMax = value;
                OnPropertyChanged("VideoEncodeBitrateMax");
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Both start true; validation rejects quizzing while multiple files are produced, and
        /// CoerceControllerOptions brings quizzing back only when this is off.
        /// </summary>
        private bool _multipleFilesBasedOnMarkers = true;
        private bool _canHaveMultipleFilesBasedOnMarkers = true;

        public bool MultipleFilesBasedOnMarkers
        {
            get { return _multipleFilesBasedOnMarkers; }
            set
            {
                _multipleFilesBasedOnMarkers = value;
                OnPropertyChanged("MultipleFilesBasedOnMarkers");
            }
        }

        public bool CanHaveMultipleFilesBasedOnMarkers
        {
            get { return _canHaveMultipleFilesBasedOnMarkers; }
            set
            {
                _canHaveMultipleFilesBasedOnMarkers = value;
                OnPropertyChanged("CanHaveMultipleFilesBasedOnMarkers");
            }
        }

        #region Encode Profile

        private H264Profile _encodingProfile;

        public ObservableCollection<EncodeProfileItem> EncodeProfileList { get; } = new ObservableCollection<EncodeProfileItem>();

        public H264Profile EncodingProfile
        {
            get { return _encodingProfile; }
            set
            {
                _encodingProfile = value;
                OnPropertyChanged("EncodingProfile");
            }
        }

        #endregion

        #region Encode Level

        /// <summary>
        /// Unlike the other lists this one is replaced as a whole by InitializeCollections, which
        /// is why it has a notifying setter.
        /// </summary>
        private ObservableCollection<EncodeLevelItem> _encodeLevelList;

        private H264Level _encodingLevel;

        /// <summary>
        /// List of available encoding levels. The only way that this is updated is by Nuevo_FFMpeg
        /// itself and not on the C# frontend (i.e, WinNuevo).
        /// </summary>
        public ObservableCollection<EncodeLevelItem> EncodeLevelList
        {
            get { return _encodeLevelList; }
            set
            {
                _encodeLevelList = value;
                OnPropertyChanged("EncodeLevelList");
            }
        }

        /// <summary>
        /// Indicates the only encoding level that the user can select.
        /// The value here corresponds to the value in the H264Level enum.
        /// </summary>
        public H264Level EncodingLevel
        {
            get { return _encodingLevel; }
            set
            {
                // Setting the level runs no check itself; the EncodingLevel branch of the indexer
                // asks the backend whether the level fits the current size, frame rate and
                // bitrate.
                _encodingLevel = value;
                OnPropertyChanged("EncodingLevel");
            }
        }
        #endregion

        #region Color conversion Mode
        public ObservableCollection<ColorConversionModeDisplayItem> ColorConversionDisplayList { get; } = new ObservableCollection<ColorConversionModeDisplayItem>();

        private ColorConversionMode _colorConversionMode;

        /// <summary>
        /// Indicates the only color conversion which the user can select.
        /// </summary>
        public ColorConversionMode ColorConversionMode
        {
            get { return _colorConversionMode; }
            set
            {
                _colorConversionMode = value;
                OnPropertyChanged("ColorConversionMode");
            }
        }
        #endregion

        #region Encode Audio

        /// <summary>
        /// Whether or not the source video has audio. Only if this is true will
        /// the EncodeAudio checkbox be enabled. Note, the logic for changing
        /// this value is on the frontend. NTP will not have this enabled because
        /// the source video will not be available, whereas WLP will.
        /// </summary>
        private bool _hasAudio;

        /// <summary>
        /// If the source video does not have audio, the EncodeAudio checkbox
        /// will be disabled.
        /// </summary>
        public bool HasAudio
        {
            get { return _hasAudio; }
            set
            {
                _hasAudio = value;
                OnPropertyChanged("HasAudio");
            }
        }

        /// <summary>
        /// Sets and gets whether or not to encode audio when producing the files.
        /// </summary>
        private bool _encodeAudio;

        public bool EncodeAudio
        {
            get { return _encodeAudio; }
            set
            {
                _encodeAudio = value;
                OnPropertyChanged("EncodeAudio");
            }
        }

        #region Audio Encoding Bitrate

        public ObservableCollection<AudioBitrateItem> AudioBitrateList { get; } = new ObservableCollection<AudioBitrateItem>();

        /// <summary>
        /// Sets and gets the encoding audio bitrate value based on the nominal
        /// bitrates defined by AudioOutputBitrate enum. However, the values defined there
        /// are later translated by the ToAudioBitrateEnumValue function to the actual
        /// bitrate values used in NuevoCommon.
        /// </summary>
        private AudioOutputBitrate _audioBitrate;

        public AudioOutputBitrate AudioBitrate
        {
            get { return _audioBitrate; }
            set
            {
                _audioBitrate = value;
                OnPropertyChanged("AudioBitrate");
            }
        }
        #endregion

        #endregion

        #region Controller Options

        /// <summary>
        /// Options are offered when producing with a controller or on the screencast path; the
        /// ProduceWithController setter re-raises this name.
        /// </summary>
        public bool CanHaveOptions => ProduceWithController || IsScreencastPath;

        /// <summary>
        /// The _prev fields remember each toggle's value before its latest assignment, so
        /// CoerceControllerOptions and CoerceSearchable can bring back a choice that was forced
        /// off.
        /// </summary>
        private bool _prevTableOfContentsState;
        private bool _tableOfContents;
        private bool _allowFastFoward;
        private bool _enableSkipControls;
        private int _skipDuration;

        public bool TableOfContents
        {
            get { return _tableOfContents; }
            set
            {
                // The old value is kept before overwriting, so re-enabling the controller can
                // restore it.
                _prevTableOfContentsState = _tableOfContents;
                _tableOfContents = value;
                OnPropertyChanged("TableOfContents");
                // Searchable is coerced after the new value is stored, since CoerceSearchable
                // reads TableOfContents; a table of contents also raises the minimum embed size,
                // hence the limit update.
                CoerceSearchable(SearchableFeatureChange.TableOfContents);
                OnPropertyChanged("CanHaveSearchable");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        #region Closed Captioning

        public ObservableCollection<ClosedCaptionItem> ClosedCaptionsList { get; } = new ObservableCollection<ClosedCaptionItem>();

        #endregion

        #region Skip Durations

        public ObservableCollection<SkipDurationItem> SkipDurationList { get; } = new ObservableCollection<SkipDurationItem>();

        public bool AllowFastFoward
        {
            get { return _allowFastFoward; }
            set
            {
                _allowFastFoward = value;
                OnPropertyChanged("AllowFastFoward");
            }
        }

        public bool EnableSkipControls
        {
            get { return _enableSkipControls; }
            set
            {
                _enableSkipControls = value;
                OnPropertyChanged("EnableSkipControls");
            }
        }

        public int SkipDuration
        {
            get { return _skipDuration; }
            set
            {
                _skipDuration = value;
                OnPropertyChanged("SkipDuration");
            }
        }
        #endregion

        private bool _prevSearchableState;
        /// <summary>
        /// Holds Searchable as it was when the controller was last turned off.
        /// </summary>
        private bool _prevSearchableStateWithController;
        private bool _searchable;

        public bool Searchable
        {
            get { return _searchable; }
            set
            {
                // Remembers the value before this assignment, including when CoerceSearchable
                // forces it off, so a later matching coercion can restore it.
                _prevSearchableState = _searchable;
                _searchable = value;
                OnPropertyChanged("Searchable");
            }
        }

        private bool _prevCaptionsState;
        private bool _captions;
        private ClosedCaptionType _closedCaptioning;
        private bool _canHaveTableOfContents = true;
        private bool _canHaveCaptions = true;
        private bool _canHaveQuizzing = true;
        private bool _quizzingEnabled = true;

        public bool Captions
        {
            get { return _captions; }
            set
            {
                // The old value is captured before _captions changes, because the layout branch
                // compares the two to tell switching on from switching off.
                _prevCaptionsState = _captions;
                _captions = value;
                // Only the under-video layout changes the embed height, and only after loading and
                // outside the preset path; other caption types leave the embed size alone.
                if (ClosedCaptioning == ClosedCaptionType.UnderVideo && !IsPresetPath && !_isInitializingControls)
                {
                    // This is the portion of the height devoted to video only.
                    var nVideoHeight = GetEmbedHeightVideoPortion();

                    // The video portion is measured with the proportion and bar still in effect
                    // from before this change.
                    var newHeight = nVideoHeight;
                    if (_captions && !_prevCaptionsState)
                    {
                        // We do this to get the right calculation. Nuevo_FFMpeg will not get the caption area proportion
                        // and we depend on VideoWidth/VideoHeight being up-to-date.
                        _nuevo.RequestCaptionAreaProportion(VideoWidth, VideoHeight);
                        // Switching on from an embed height of 360 with proportion and bar at
                        // zero: the portion is 360, the values held after the two requests (say
                        // 0.25 and 30) are read back from the properties, and the new height is
                        // 360 + 90 + 30 = 480.
                        _nuevo.RequestControllerHeight(NuevoTheme);
                        newHeight += EmbedCaptionAreaProportion * nVideoHeight + ControlBarHeight;
                    }
                    else if (!_captions && _prevCaptionsState)
                    {
                        // Switching off from 480 with proportion 0.25 and bar 30: the portion was
                        // measured as 360, both values are zeroed, and the embed goes back to 360;
                        // zeroing them also recomputes the derived limits.
                        EmbedCaptionAreaProportion = 0;
                        ControlBarHeight = 0;
                    }

                    // The field is written directly, bypassing the EmbedHeight setter so a locked
                    // ratio does not also rewrite the width; clamping may unlock the ratio.
                    _embedHeight = ClampHeight(Round(newHeight));
                    OnPropertyChanged("EmbedHeight");

                    // The warning getter still hides it on the preset and screencast paths.
                    ShowCaptionUnderVideoWarning = true;
                }

                OnPropertyChanged("Captions");
                // Searchable is coerced for the caption toggle, and every derived caption flag and
                // checkbox value is re-raised so views re-read them.
                CoerceSearchable(SearchableFeatureChange.Captions);
                OnPropertyChanged("CanHaveSearchable");
                OnPropertyChanged("CaptionsInitallyVisibleCheckboxValue");
                OnPropertyChanged("AutoHideControlsCheckboxValue");
                OnPropertyChanged("IsClosedCaptionsUnderVideo");
                OnPropertyChanged("IsClosedCaptionsOverVideo");
                OnPropertyChanged("IsBurnedInCaptions");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        public ClosedCaptionType ClosedCaptioning
        {
            get
            {
                return _closedCaptioning;
            }
            set
            {
                // Only moves into or out of UnderVideo affect the embed height; switching between
                // over-video and burned-in skips the layout branch.
                bool bNewUnderState = value == ClosedCaptionType.UnderVideo;
                bool bOldUnderState = _closedCaptioning == ClosedCaptionType.UnderVideo;

                _closedCaptioning = value;
                // The recalculation needs captions on, a non-preset path and loading finished, as
                // in the Captions setter.
                if (Captions && !IsPresetPath && !_isInitializingControls &&
                    (bOldUnderState || bNewUnderState))
                {
                    // This is the portion of the height devoted to video only.
                    var nVideoHeight = GetEmbedHeightVideoPortion();

                    // The portion is measured before the backend is asked for new values, so it
                    // reflects the layout the current height was built for.
                    var newHeight = nVideoHeight;
                    if (bNewUnderState) // Captions are now under the video
                    {
                        // We do this to get the right calculation. Nuevo_FFMpeg will not get the caption area proportion
                        // and we depend on VideoWidth/VideoHeight being up-to-date.
                        _nuevo.RequestCaptionAreaProportion(VideoWidth, VideoHeight);
                        // Entering the under-video layout adds the caption strip and control bar
                        // to the measured portion, as in the Captions setter: 360 with 0.25 and 30
                        // gives 480.
                        _nuevo.RequestControllerHeight(NuevoTheme);
                        newHeight += EmbedCaptionAreaProportion * nVideoHeight + ControlBarHeight;
                    }
                    else // Captions were under the video, but are not anymore
                    {
                        // Leaving the under-video layout drops the caption strip and control bar
                        // from the height and zeros both values.
                        EmbedCaptionAreaProportion = 0;
                        ControlBarHeight = 0;
                    }

                    _embedHeight = ClampHeight(Round(newHeight));
                    OnPropertyChanged("EmbedHeight");

                    ShowCaptionUnderVideoWarning = true;
                }

                OnPropertyChanged("ClosedCaptioning");
                OnPropertyChanged("CaptionsInitallyVisibleCheckboxValue");
                OnPropertyChanged("AutoHideControlsCheckboxValue");
                OnPropertyChanged("IsClosedCaptionsUnderVideo");
                OnPropertyChanged("IsClosedCaptionsOverVideo");
                OnPropertyChanged("IsBurnedInCaptions");
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        /// <summary>
        /// The three flags combine the Captions toggle with the chosen type, so with captions off
        /// all three are false whatever ClosedCaptioning holds.
        /// </summary>
        public bool IsClosedCaptionsUnderVideo => Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo;

        public bool IsClosedCaptionsOverVideo => Captions && ClosedCaptioning == ClosedCaptionType.OverVideo;

        public bool IsBurnedInCaptions => Captions && ClosedCaptioning == ClosedCaptionType.BurnedInVideo;

        private bool _captionsInitiallyVisible;
        private bool _showCaptionsUnderVideoWarning;
        private string _htmlTitle;

        public bool CaptionsInitallyVisibleCheckboxValue
        {
            get
            {
                // Shown checked whenever captions are under the video or burned in; writes are
                // ignored only in the under-video case, so a write in the burned-in case still
                // updates the stored CaptionsInitiallyVisible.
                return (CaptionsInitiallyVisible || IsClosedCaptionsUnderVideo || IsBurnedInCaptions);
            }
            set
            {
                if (!IsClosedCaptionsUnderVideo)
                {
                    CaptionsInitiallyVisible = value;
                }
            }
        }

        public bool CaptionsInitiallyVisible
        {
            get { return _captionsInitiallyVisible; }
            set
            {
                _captionsInitiallyVisible = value;
                OnPropertyChanged("CaptionsInitiallyVisible");
                OnPropertyChanged("CaptionsInitallyVisibleCheckboxValue");
            }
        }

        public bool ShowCaptionUnderVideoWarning
        {
            get
            {
                // Setting the flag only records it; the warning is shown only outside the preset
                // and screencast paths, and DisplayMode re-raises this name.
                return _showCaptionsUnderVideoWarning && !IsPresetPath && !IsScreencastPath;
            }
            set
            {
                _showCaptionsUnderVideoWarning = value;
                OnPropertyChanged("ShowCaptionUnderVideoWarning");
            }
        }

        public string HtmlTitle
        {
            get { return _htmlTitle; }
            set { SetProperty(ref _htmlTitle, value, nameof(HtmlTitle)); }
        }

        public bool Quizzing
        {
            get { return _quizzing; }
            set
            {
                // The previous value is kept for CoerceControllerOptions, which restores it only
                // when multiple files based on markers is off.
                _prevQuizzingState = _quizzing;
                _quizzing = value;
                OnPropertyChanged("Quizzing");
                // Quizzing switches the minimums to MinimumQuizOrTOCWidth and
                // MinimumQuizOrTOCHeight, so the derived limits are recomputed.
                UpdateCaptionsUnderVideoRestrictions();
            }
        }

        private bool _prevQuizzingState;
        private bool _quizzing;
        private bool _hasScreenText;
        private bool _prevNumberMarkerEntries;
        private bool _numberMarkerEntries;
        private bool _tocInitiallyVisible;
        private TOCPosition _tocPosition;
        private SmartPlayerTheme _smartPlayerTheme;
        private MarkerDisplay _markerDisplay;

        public bool HasScreenText
        {
            get { return _hasScreenText; }
            set
            {
                _hasScreenText = value;
                OnPropertyChanged("HasScreenText");
                // Screen text is the third source of searchability, so this coercion can clear or
                // restore Searchable as laid out in CoerceSearchable.
                CoerceSearchable(SearchableFeatureChange.ScreenText);
                OnPropertyChanged("CanHaveSearchable");
            }
        }

        public bool CanHaveTableOfContents
        {
            get { return _canHaveTableOfContents; }
            set
            {
                _canHaveTableOfContents = value;
                OnPropertyChanged("CanHaveTableOfContents");
            }
        }

        private void CoerceControllerOptions()
        {
            if (ProduceWithController)
            {
                // Turning the controller on restores table of contents and captions to their
                // values from before they were forced off; each assignment also records the
                // current value as the new previous one.
                TableOfContents = _prevTableOfContentsState;
                Captions = _prevCaptionsState;
                // Quizzing comes back only if multiple files based on markers is off.
                Quizzing = !MultipleFilesBasedOnMarkers && _prevQuizzingState;

                // Searchable is restored only when it had been on; a false remembered value leaves
                // the current one as it is.
                if (_prevSearchableStateWithController)
                {
                    Searchable = _prevSearchableStateWithController;
                }
            }
            else
            {
                // Turning the controller off first remembers Searchable, then forces it and each
                // controller-only feature off; setting each feature to false stores its old value
                // in the matching _prev field for the way back.
                _prevSearchableStateWithController = Searchable;
                if (Searchable)
                {
                    Searchable = false;
                }
                TableOfContents = false;
                Captions = false;
                Quizzing = false;
            }
        }

        private void CoerceSearchable(SearchableFeatureChange change)
        {
            // Skipped while CoerceControllerOptions switches several features at once.
            if (_suppressSearchableChanges)
            {
                return;
            }

            // With no table of contents, captions or screen text there is nothing to search, so
            // Searchable is forced off and its old value goes into _prevSearchableState.
            if (!CanHaveSearchable)
            {
                Searchable = false;
                return;
            }

            // Restores Searchable only when the feature just turned on is now the sole searchable
            // feature. Example: with captions and screen text off, Searchable was true before the
            // table of contents went off and forced it false; turning the table of contents back
            // on restores true.
            if ((TableOfContents && !Captions && !HasScreenText && change == SearchableFeatureChange.TableOfContents)
            || (!TableOfContents && Captions && !HasScreenText && change == SearchableFeatureChange.Captions)
            || (!TableOfContents && !Captions && HasScreenText && change == SearchableFeatureChange.ScreenText))
            {
                if (!Searchable) { Searchable = _prevSearchableState; }
            }
        }

        /// <summary>
        /// True when at least one of the three searchable sources is on; their setters re-raise
        /// this name.
        /// </summary>
        public bool CanHaveSearchable => (TableOfContents || Captions || HasScreenText);

        public bool CanHaveCaptions
        {
            get { return _canHaveCaptions; }
            set
            {
                _canHaveCaptions = value;
                OnPropertyChanged("CanHaveCaptions");
            }
        }

        public bool CanHaveQuizzing
        {
            get { return _canHaveQuizzing; }
            set
            {
                _canHaveQuizzing = value;
                OnPropertyChanged("CanHaveQuizzing");
            }
        }

        public bool QuizzingEnabled
        {
            get { return _quizzingEnabled; }
            set
            {
                _quizzingEnabled = value;
                OnPropertyChanged("QuizzingEnabled");
            }
        }

        public bool NumberMarkerEntries
        {
            get { return _numberMarkerEntries; }
            set
            {
                // The old value is kept so CoerceNumberMarkerEntries can restore it after a
                // thumbnail-only display forced it off.
                _prevNumberMarkerEntries = _numberMarkerEntries;
                _numberMarkerEntries = value;
                OnPropertyChanged("NumberMarkerEntries");
            }
        }

        public bool TOCInitiallyVisible
        {
            get { return _tocInitiallyVisible; }
            set
            {
                _tocInitiallyVisible = value;
                OnPropertyChanged("TOCInitiallyVisible");
            }
        }

        public TOCPosition TOCPosition
        {
            get { return _tocPosition; }
            set
            {
                _tocPosition = value;
                OnPropertyChanged("TOCPosition");
            }
        }

        public SmartPlayerTheme SmartPlayerTheme
        {
            get { return _smartPlayerTheme; }
            set
            {
                _smartPlayerTheme = value;
                OnPropertyChanged("SmartPlayerTheme");
            }
        }

        public MarkerDisplay MarkerDisplay
        {
            get { return _markerDisplay; }
            set
            {
                _markerDisplay = value;
                // Coercion runs before the notifications, so views see the adjusted
                // NumberMarkerEntries together with the new display.
                CoerceNumberMarkerEntries();
                OnPropertyChanged("MarkerDisplay");
                OnPropertyChanged("IsMarkerDisplayThumbnail");
            }
        }

        /// <summary>
        /// True only for the thumbnail-only display, the one choice that forces numbering off.
        /// </summary>
        public bool IsMarkerDisplayThumbnail => MarkerDisplay == MarkerDisplay.Thumbnail;

        private void CoerceNumberMarkerEntries()
        {
            if (IsMarkerDisplayThumbnail)
            {
                // The IE browser doesn't support list-style-image,
                // and thus the cross-browser CSS suffers limitations
                // here. Since most browsers don't support it natively,
                // this is considered an optional feature that's on-
                // by-default, but only in non-IE browsers. Since we
                // cannot determine the output browser capabilities
                // at runtime, though, the affordance to correct this
                // is simply hilarity.
                NumberMarkerEntries = false;
            }
            else
            {
                // Leaving the thumbnail-only display restores earlier numbering only if it is off
                // now: numbering true, then Thumbnail forces false while storing true, then Text
                // restores true.
                if (!NumberMarkerEntries)
                {
                    NumberMarkerEntries = _prevNumberMarkerEntries;
                }
            }
        }

        public bool AllowCommentsForScreencast
        {
            get { return _allowCommentsForScreencast; }
            set
            {
                _allowCommentsForScreencast = value;
                OnPropertyChanged("AllowCommentsForScreencast");
            }
        }

        #region Smart Player Theme

        public ObservableCollection<SmartPlayerThemeItem> SmartPlayerThemeList { get; } = new ObservableCollection<SmartPlayerThemeItem>();

        #endregion

        #region Marker Display

        public ObservableCollection<MarkerDisplayItem> MarkerDisplayList { get; } = new ObservableCollection<MarkerDisplayItem>();

        #endregion

        #region TOC Info

        public ObservableCollection<TOCPositionItem> TOCPositionList { get; } = new ObservableCollection<TOCPositionItem>();

        #endregion
        #region Library Extra Info

        private ThumbnailType _libraryThumbnailType;
        private string _libraryThumbnailFileLocation;
        private bool _allowCommentsForScreencast;

        public ObservableCollection<ThumbnailTypeItem> LibraryThumbnailTypeList { get; } = new ObservableCollection<ThumbnailTypeItem>();
        #endregion

        public ThumbnailType LibraryThumbnailType
        {
            get { return _libraryThumbnailType; }
            set
            {
                _libraryThumbnailType = value;
                OnPropertyChanged("LibraryThumbnailType");
                OnPropertyChanged("IsChooseFileLibrary");
            }
        }

        /// <summary>
        /// True only for the ThumbnailFile choice; the LibraryThumbnailType setter re-raises this
        /// name.
        /// </summary>
        public bool IsChooseFileLibrary => LibraryThumbnailType == ThumbnailType.ThumbnailFile;

        public string LibraryThumbnailFileLocation
        {
            get { return _libraryThumbnailFileLocation; }
            set
            {
                _libraryThumbnailFileLocation = value;
                OnPropertyChanged("LibraryThumbnailFileLocation");
            }
        }
        #endregion

        #region Nuevo Theme Controller
        private BitmapSource _thumbnailController;
        public BitmapSource ThumbnailController
        {
            get { return _thumbnailController; }
            set
            {
                _thumbnailController = value;
                OnPropertyChanged("ThumbnailController");
            }
        }

        private void UpdateControllerBitmapSource()
        {
            // No controller means no preview image, so the image is cleared.
            if (!ProduceWithController)
            {
                ThumbnailController = null;
                return;
            }

            var theme = NuevoTheme; //monochrome not an option for this controller
            // Each controller theme gets the same embedded image from the application's pack
            // resources, and a new BitmapImage is built on each call.
            ThumbnailController = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/WPFCommonFiles;component/Resources/RemixControls.png".NeverTranslate()));
        }

        #endregion

        #region Start Screen Image
        private ICommand _browseForStartScreenImageCommand;

        private void BrowseForStartScreenImage()
        {
            var imageFilePath = _nuevo.BrowseForImageFile();
            // A null or empty result leaves the current start screen location unchanged.
            if (!string.IsNullOrEmpty(imageFilePath))
            {
                StartScreenThumbnailFileLocation = imageFilePath;
            }
        }

        public ICommand BrowseForStartScreenImageCommand
        {
            get
            {
                return _browseForStartScreenImageCommand ?? (_browseForStartScreenImageCommand =
                    new RelayCommand(
                        BrowseForStartScreenImage,
                        () => { return true; }
                    )
               );
            }
        }

        #endregion

        #region Library Image

        private ICommand _browseForLibraryImageCommand;

        private void BrowseForLibraryImage()
        {
            var imageFilePath = _nuevo.BrowseForImageFile();
            // A null or empty result leaves the current library image location unchanged.
            if (!string.IsNullOrEmpty(imageFilePath))
            {
                LibraryThumbnailFileLocation = imageFilePath;
            }
        }

        public ICommand BrowseForLibraryImageCommand
        {
            get
            {
                return _browseForLibraryImageCommand ?? (_browseForLibraryImageCommand =
                    new RelayCommand(
                        BrowseForLibraryImage,
                        () => { return true; }
                    )
                );
            }
        }

        #endregion

        #region Focus Lost Event Handling
        private ICommand _recalculateForUnderVideoCaptionsOnLostFocusCommand;

        private void RecalculateForUnderVideoCaptionsOnFocusLost()
        {
            // Re-requests the caption area proportion for the current video size when focus leaves
            // a field; the answer updates EmbedCaptionAreaProportion through its handler and, with
            // it, the derived limits.
            if (IsClosedCaptionsUnderVideo && !IsPresetPath)
            {
                _nuevo.RequestCaptionAreaProportion(VideoWidth, VideoHeight);
            }
        }

        public ICommand RecalculateForUnderVideoCaptionsOnLostFocusCommand
        {
            get
            {
                return _recalculateForUnderVideoCaptionsOnLostFocusCommand ?? (_recalculateForUnderVideoCaptionsOnLostFocusCommand =
                    new RelayCommand(
                        RecalculateForUnderVideoCaptionsOnFocusLost,
                        () => { return true; }
                    )
                );
            }
        }

        #endregion


        #region Constructor

        public NuevoViewModel(INuevo nuevoInterface)
        {
            // A null interface is rejected before any event is hooked.
            if (nuevoInterface == null)
            {
                throw new ArgumentNullException(nameof(nuevoInterface));
            }

            _nuevo = nuevoInterface;

            // Add event handlers.
            _nuevo.InitNuevoUI += InitUIHandler;
            // Every handler is attached before the lists are built, and the backend drives
            // loading, saving and layout answers through these events; nothing here detaches them,
            // so the backend object keeps this view model reachable while it lives.
            _nuevo.RequestNuevoUIUpdate += RequestUIUpdateHandler;
            _nuevo.UpdateValidDimensions += UpdateValidDimensionsHandler;
            _nuevo.UpdateValidBitrate += UpdateValidBitrateHandler;
            _nuevo.UpdateValidEmbedDimensions += UpdateValidEmbedDimensionsHandler;
            _nuevo.UpdateCaptionBarAreaProportion += UpdateCaptionBarProportionHandler;
            _nuevo.UpdateControllerHeight += UpdateControllerHeightHandler;

            // The lists are built once here, while DisplayMode still holds its default value.
            InitializeCollections();
        }

        /// <summary>
        /// Formats a bitrate number, such as 128, into the localized kilobits-per-second label.
        /// </summary>
        private static string KBPSDisplay(int nKBPS)
        {
            return string.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_KBPS, nKBPS);
        }

        private void InitializeCollections()
        {

            // Each list is cleared before AddRange fills it, so a second call would not duplicate
            // entries.
            StartScreenThumbnailTypeList.Clear();
            StartScreenThumbnailTypeList.AddRange(new ThumbnailTypeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Automatic,
                Value = ThumbnailType.AutomaticThumbnail
            }, new ThumbnailTypeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Choose_File,
                Value = ThumbnailType.ThumbnailFile
            });

            LibraryThumbnailTypeList.Clear();
            LibraryThumbnailTypeList.AddRange(new ThumbnailTypeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Automatic,
                Value = ThumbnailType.AutomaticThumbnail
            }, new ThumbnailTypeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Choose_File,
                Value = ThumbnailType.ThumbnailFile
            });

            EndActionList.Clear();
            // IsScreencastPath is read only once, here, so the go-to-URL end action is offered
            // based on the mode at construction time.
            if (IsScreencastPath)
            {
                EndActionList.AddRange(new EndActionItem
                {
                    // Replay the source video when it ends
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Stop_Replay,
                    Value = EndActionType.Replay
                }, new EndActionItem
                {
                    // Do nothing when the video ends
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Stop,
                    Value = EndActionType.StopClip
                }, new EndActionItem
                {
                    // Loop the source video when it ends
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Loop_Playback,
                    Value = EndActionType.LoopPlayback
                });
            }
            else
            {
                EndActionList.AddRange(new EndActionItem
                {
                    // Replay the source video when it ends
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Stop_Replay,
                    Value = EndActionType.Replay
                }, new EndActionItem
                {
                    // Do nothing when the video ends
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Stop,
                    Value = EndActionType.StopClip
                }, new EndActionItem
                {
                    // Loop the source video when it ends
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Loop_Playback,
                    Value = EndActionType.LoopPlayback
                }, new EndActionItem
                {
                    // Pull in the object before going to the specified url at the end of the embedded video.
                    DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Goto_Url,
                    Value = EndActionType.GotoUrl
                });
            }

            // Encoding mode
            EncodeModeList.Clear();
            // Quality first, then Bitrate; choosing Bitrate triggers the valid-bitrate request in
            // the EncodingMode setter.
            EncodeModeList.AddRange(new EncodeModeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Quality,
                Value = EncodingMode.Quality
            }, new EncodeModeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Bitrate,
                Value = EncodingMode.Bitrate
            });

            // Encoding Profile
            EncodeProfileList.Clear();
            // Profiles in the order Baseline, Main, High.
            EncodeProfileList.AddRange(new EncodeProfileItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Baseline,
                Value = H264Profile.Baseline
            }, new EncodeProfileItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Main,
                Value = H264Profile.Main
            }, new EncodeProfileItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_High,
                Value = H264Profile.High
            });

            // Encoding Level
            EncodeLevelList = new ObservableCollection<EncodeLevelItem>
            {
                new EncodeLevelItem {DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Auto, Value = H264Level.Auto},
                new EncodeLevelItem {DisplayName = "1".NeverTranslate(), Value = H264Level.L1},
                new EncodeLevelItem {DisplayName = "1b".NeverTranslate(), Value = H264Level.L1_b},
                new EncodeLevelItem {DisplayName = "1.1".NeverTranslate(), Value = H264Level.L1_1},
                new EncodeLevelItem {DisplayName = "1.2".NeverTranslate(), Value = H264Level.L1_2},
                new EncodeLevelItem {DisplayName = "1.3".NeverTranslate(), Value = H264Level.L1_3},
                new EncodeLevelItem {DisplayName = "2".NeverTranslate(), Value = H264Level.L2},
                new EncodeLevelItem {DisplayName = "2.1".NeverTranslate(), Value = H264Level.L2_1},
                new EncodeLevelItem {DisplayName = "2.2".NeverTranslate(), Value = H264Level.L2_2},
                new EncodeLevelItem {DisplayName = "3".NeverTranslate(), Value = H264Level.L3},
                new EncodeLevelItem {DisplayName = "3.1".NeverTranslate(), Value = H264Level.L3_1},
                new EncodeLevelItem {DisplayName = "3.2".NeverTranslate(), Value = H264Level.L3_2},
                new EncodeLevelItem {DisplayName = "4".NeverTranslate(), Value = H264Level.L4},
                new EncodeLevelItem {DisplayName = "4.1".NeverTranslate(), Value = H264Level.L4_1},
                new EncodeLevelItem {DisplayName = "4.2".NeverTranslate(), Value = H264Level.L4_2},
                new EncodeLevelItem {DisplayName = "5".NeverTranslate(), Value = H264Level.L5},
                new EncodeLevelItem {DisplayName = "5.1".NeverTranslate(), Value = H264Level.L5_1},
            };

            // Audio Bitrates
            AudioBitrateList.Clear();
            // Each label shows the same number as the enum member it maps to, in ascending order
            // from 6 to 1024.
            AudioBitrateList.AddRange(new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(6),
                Value = AudioOutputBitrate._6kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(7),
                Value = AudioOutputBitrate._7kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(8),
                Value = AudioOutputBitrate._8kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(10),
                Value = AudioOutputBitrate._10kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(12),
                Value = AudioOutputBitrate._12kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(14),
                Value = AudioOutputBitrate._14kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(16),
                Value = AudioOutputBitrate._16kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(20),
                Value = AudioOutputBitrate._20kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(24),
                Value = AudioOutputBitrate._24kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(28),
                Value = AudioOutputBitrate._28kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(32),
                Value = AudioOutputBitrate._32kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(40),
                Value = AudioOutputBitrate._40kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(48),
                Value = AudioOutputBitrate._48kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(56),
                Value = AudioOutputBitrate._56kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(64),
                Value = AudioOutputBitrate._64kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(80),
                Value = AudioOutputBitrate._80kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(96),
                Value = AudioOutputBitrate._96kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(112),
                Value = AudioOutputBitrate._112kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(128),
                Value = AudioOutputBitrate._128kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(160),
                Value = AudioOutputBitrate._160kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(192),
                Value = AudioOutputBitrate._192kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(224),
                Value = AudioOutputBitrate._224kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(256),
                Value = AudioOutputBitrate._256kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(320),
                Value = AudioOutputBitrate._320kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(384),
                Value = AudioOutputBitrate._384kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(448),
                Value = AudioOutputBitrate._448kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(512),
                Value = AudioOutputBitrate._512kb
            }, new AudioBitrateItem
            {
                DisplayName = KBPSDisplay(1024),
                Value = AudioOutputBitrate._1024kb
            });

            // Closed Captioning
            ClosedCaptionsList.Clear();
            // Listed as over video, burned in, under video; only the last one drives the caption
            // layout logic.
            ClosedCaptionsList.AddRange(new ClosedCaptionItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Closed_Captions,
                Value = ClosedCaptionType.OverVideo
            }, new ClosedCaptionItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Burned_Video,
                Value = ClosedCaptionType.BurnedInVideo
            }, new ClosedCaptionItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Closed_Captions_Under_Video,
                Value = ClosedCaptionType.UnderVideo
            });

            // Skip Durations
            SkipDurationList.Clear();
            // Six choices from 5 to 30 in steps of 5, each label built from the same number it
            // stores.
            SkipDurationList.AddRange(new SkipDurationItem
            {
                DisplayName = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_DurationSeconds, 5),
                Value = 5
            }, new SkipDurationItem
            {
                DisplayName = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_DurationSeconds, 10),
                Value = 10
            }, new SkipDurationItem
            {
                DisplayName = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_DurationSeconds, 15),
                Value = 15
            }, new SkipDurationItem
            {
                DisplayName = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_DurationSeconds, 20),
                Value = 20
            }, new SkipDurationItem
            {
                DisplayName = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_DurationSeconds, 25),
                Value = 25
            },
            new SkipDurationItem
            {
                DisplayName = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_DurationSeconds, 30),
                Value = 30
            });

            // TOC position
            TOCPositionList.Clear();
            TOCPositionList.AddRange(new TOCPositionItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Left,
                Value = TOCPosition.Left
            }, new TOCPositionItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Right,
                Value = TOCPosition.Right
            });

            // Themes for playback
            SmartPlayerThemeList.Clear();
            SmartPlayerThemeList.AddRange(new SmartPlayerThemeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_SmartPlayerTheme_Dusk,
                Value = SmartPlayerTheme.Dusk
            }, new SmartPlayerThemeItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_SmartPlayerTheme_Dawn,
                Value = SmartPlayerTheme.Dawn
            });

            // Marker display
            MarkerDisplayList.Clear();
            MarkerDisplayList.AddRange(new MarkerDisplayItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Text_Only,
                Value = MarkerDisplay.Text
            }, new MarkerDisplayItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Text_Thumb,
                Value = MarkerDisplay.TextThumbnail
            }, new MarkerDisplayItem
            {
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Nuevo_Thumb_Only,
                Value = MarkerDisplay.Thumbnail
            });

            // Labels are literal standard names kept out of translation.
            ColorConversionDisplayList.Clear();
            ColorConversionDisplayList.AddRange(new ColorConversionModeDisplayItem
            {
                DisplayName = "HDTV".NeverTranslate(),
                Value = ColorConversionMode.Hdtv
            }, new ColorConversionModeDisplayItem
            {
                DisplayName = "NTSC".NeverTranslate(),
                Value = ColorConversionMode.Ntsc
            });
        }

        private void InitUIHandler(object sender, InitNuevoUIEventArgs args)
        {
            // Load restrictions
            DisplayMode = args.DisplayMode;
            // Restrictions load before values, so the ranges and capability flags are in place
            // when values arrive; on the first call the initializing flag is still true from its
            // field default, so restriction setters skip the limit recomputation.
            HostedSmartPlayerEnabled = args.RestrictionBundle.HostedSmartPlayerEnabled;
            MinimumWidth = args.RestrictionBundle.MinimumWidth;
            MinimumHeight = args.RestrictionBundle.MinimumHeight;
            MaximumWidth = args.RestrictionBundle.MaximumWidth;
            MaximumHeight = args.RestrictionBundle.MaximumHeight;
            MinimumQuizOrTOCWidth = args.RestrictionBundle.MinimumQuizOrTOCWidth;
            MinimumQuizOrTOCHeight = args.RestrictionBundle.MinimumQuizOrTOCHeight;
            HasHotspots = args.RestrictionBundle.HasHotspots;
            HotspotFrameRateMin = args.RestrictionBundle.HotspotFrameRateMin;
            FrameRateMin = args.RestrictionBundle.FrameRateMin;
            FrameRateMax = args.RestrictionBundle.FrameRateMax;
            KeyframeRateMin = args.RestrictionBundle.KeyframeRateMin;
            KeyframeRateMax = args.RestrictionBundle.KeyframeRateMax;
            VideoEncodeBitrateMin = args.RestrictionBundle.VideoBitrateMin;
            VideoEncodeBitrateMax = args.RestrictionBundle.VideoBitrateMax;
            VideoEncodeQualityMin = args.RestrictionBundle.VideoQualityMin;
            VideoEncodeQualityMax = args.RestrictionBundle.VideoQualityMax;
            CanHaveMultipleFilesBasedOnMarkers = args.RestrictionBundle.CanHaveMultiFiles;
            HasAudio = args.RestrictionBundle.HasAudio;
            CanHaveTableOfContents = args.RestrictionBundle.CanHaveTableOfContents;
            CanHaveCaptions = args.RestrictionBundle.CanHaveCaptions;
            CanHaveQuizzing = args.RestrictionBundle.CanHaveQuizzing;
            QuizzingEnabled = args.RestrictionBundle.QuizzingEnabled;
            // HasScreenText runs CoerceSearchable even during loading, since that method does not
            // check the initializing flag.
            HasScreenText = args.RestrictionBundle.HasScreenText;

            // Load values
            _isInitializingControls = true;
            // The flag is set again explicitly so a repeated initialization also loads without
            // coupling; ProduceWithController runs CoerceControllerOptions here, but the feature
            // values it sets are overwritten later from the bundle.
            ProduceWithController = args.ValueBundle.ProduceWithController;
            NuevoTheme = args.ValueBundle.NuevoTheme;
            AutoHideControls = args.ValueBundle.AutoHideControls;
            PauseAtStart = args.ValueBundle.PauseAtStart;
            StartScreenThumbnailType = args.ValueBundle.StartScreenThumbnailType;
            StartScreenThumbnailFileLocation = args.ValueBundle.StartScreenThumbnailFileLocation;
            EndAction = args.ValueBundle.EndAction;
            EndActionGoToUrlLocation = args.ValueBundle.EndActionGoToUrlLocation;
            HostedSmartPlayer = args.ValueBundle.HostedSmartPlayer;
            SmartPlayerTheme = args.ValueBundle.SmartPlayerTheme;
            // With coupling off, each embed and video dimension is stored exactly as saved.
            EmbedWidth = args.ValueBundle.EmbedWidth;
            EmbedHeight = args.ValueBundle.EmbedHeight;
            VideoWidth = args.ValueBundle.VideoWidth;
            VideoHeight = args.ValueBundle.VideoHeight;
            // Caption layout values start at zero and are re-requested only when the saved
            // settings put captions under the video outside the preset path; the answers arrive
            // through the handlers.
            EmbedCaptionAreaProportion = 0;
            ControlBarHeight = 0;
            if (args.ValueBundle.Captions && args.ValueBundle.ClosedCaptioning == ClosedCaptionType.UnderVideo && !IsPresetPath)
            {
                _nuevo.RequestCaptionAreaProportion(VideoWidth, VideoHeight);
                _nuevo.RequestControllerHeight(NuevoTheme);
            }
            // The loaded dimensions are taken as the initial valid ones.
            ValidWidth = VideoWidth;
            ValidHeight = VideoHeight;
            ValidEmbedWidth = EmbedWidth;
            ValidEmbedHeight = EmbedHeight;
            FrameRate = args.ValueBundle.FrameRate;
            KeyframeRate = args.ValueBundle.KeyframeRate;
            EncodingMode = args.ValueBundle.EncodeMode;
            VideoEncodeBitrate = args.ValueBundle.VideoBitrate;
            VideoEncodeQuality = args.ValueBundle.VideoQuality;
            MultipleFilesBasedOnMarkers = args.ValueBundle.MultipleFilesBasedOnMarkers;
            EncodingProfile = args.ValueBundle.EncodingProfile;
            EncodingLevel = args.ValueBundle.EncodingLevel;
            ColorConversionMode = args.ValueBundle.ColorConversionMode;
            EncodeAudio = args.ValueBundle.EncodeAudio;
            AudioBitrate = args.ValueBundle.AudioBitrate;
            TableOfContents = args.ValueBundle.TableOfContents;
            // Searchable is loaded after TableOfContents but before Captions, so the coercion run
            // by the Captions assignment can still adjust it.
            Searchable = args.ValueBundle.Searchable;
            Captions = args.ValueBundle.Captions;
            // ClosedCaptioning is loaded after Captions; while the flag is set neither setter
            // touches the embed height.
            ClosedCaptioning = args.ValueBundle.ClosedCaptioning;
            CaptionsInitiallyVisible = args.ValueBundle.CaptionsInitiallyVisible;
            Quizzing = args.ValueBundle.Quizzing;
            HtmlTitle = args.ValueBundle.HtmlTitle;
            AllowFastFoward = args.ValueBundle.AllowFastForward;
            EnableSkipControls = args.ValueBundle.EnableSkipControls;
            SkipDuration = args.ValueBundle.SkipDuration;
            NumberMarkerEntries = args.ValueBundle.NumberMarkerEntries;
            TOCInitiallyVisible = args.ValueBundle.TOCInitiallyVisible;
            TOCPosition = args.ValueBundle.TOCPosition;
            MarkerDisplay = args.ValueBundle.MarkerDisplay;
            AllowCommentsForScreencast = args.ValueBundle.AllowCommentsForScreencast;
            LibraryThumbnailType = args.ValueBundle.LibraryThumbnailType;
            LibraryThumbnailFileLocation = args.ValueBundle.LibraryThumbnailFileLocation;
            // InitUIHandler reads no ratio from the bundle, so the lock setters derive
            // EmbedAspectRatio and VideoAspectRatio from the loaded dimensions; they run after the
            // caption values so the under-video case uses the current caption proportion and bar
            // height.
            IsEmbedAspectRatioLocked = args.ValueBundle.MaintainEmbedAspectRatio;
            IsVideoAspectRatioLocked = args.ValueBundle.MaintainAspectRatio;
            IsUsingEditingDimensions = args.ValueBundle.IsEditingDimension;
            // Assigned last among the values; false can ask the backend for valid embed dimensions
            // when a table of contents or quiz needs a larger embed.
            IsAutoCalculateEmbedDimensions = args.ValueBundle.IsAutoCalculateEmbedDimensions;


            // Loading ends by clearing the flag and computing the derived limits once from the
            // complete state.
            _isInitializingControls = false;
            UpdateCaptionsUnderVideoRestrictions();
        }

        // Prepares a bundle of NuevoValueBundle with properties of this view(that is then passed
        // to the backend) and sets off the event(on the backend that then listens to it).
        private void RequestUIUpdateHandler(object sender, RequestNuevoUIUpdateEventArgs args)
        {
            // Copies each user-facing value into a new bundle; only the lock flags are sent, not
            // the ratios, and InitUIHandler derives the ratios again on the next load.
            var valueBundle = new NuevoValueBundle();
            valueBundle.ProduceWithController = ProduceWithController;
            valueBundle.NuevoTheme = NuevoTheme;
            valueBundle.AutoHideControls = AutoHideControls;
            valueBundle.PauseAtStart = PauseAtStart;
            valueBundle.StartScreenThumbnailType = StartScreenThumbnailType;
            valueBundle.StartScreenThumbnailFileLocation = StartScreenThumbnailFileLocation;
            valueBundle.EndAction = EndAction;
            valueBundle.EndActionGoToUrlLocation = EndActionGoToUrlLocation;
            valueBundle.HostedSmartPlayer = HostedSmartPlayer;
            valueBundle.MaintainEmbedAspectRatio = IsEmbedAspectRatioLocked;
            valueBundle.EmbedWidth = EmbedWidth;
            valueBundle.EmbedHeight = EmbedHeight;
            valueBundle.MaintainAspectRatio = IsVideoAspectRatioLocked;
            valueBundle.VideoWidth = VideoWidth;
            valueBundle.VideoHeight = VideoHeight;
            valueBundle.IsEditingDimension = IsUsingEditingDimensions;
            valueBundle.IsAutoCalculateEmbedDimensions = IsAutoCalculateEmbedDimensions;
            valueBundle.FrameRate = FrameRate;
            valueBundle.KeyframeRate = KeyframeRate;
            valueBundle.EncodeMode = EncodingMode;
            valueBundle.VideoBitrate = VideoEncodeBitrate;
            valueBundle.VideoQuality = VideoEncodeQuality;
            valueBundle.MultipleFilesBasedOnMarkers = MultipleFilesBasedOnMarkers;
            valueBundle.EncodingProfile = EncodingProfile;
            valueBundle.EncodingLevel = EncodingLevel;
            valueBundle.ColorConversionMode = ColorConversionMode;
            valueBundle.EncodeAudio = EncodeAudio;
            valueBundle.AudioBitrate = AudioBitrate;
            valueBundle.TableOfContents = TableOfContents;
            valueBundle.Searchable = Searchable;
            valueBundle.Captions = Captions;
            valueBundle.ClosedCaptioning = ClosedCaptioning;
            valueBundle.CaptionsInitiallyVisible = CaptionsInitiallyVisible;
            valueBundle.Quizzing = Quizzing;
            valueBundle.HtmlTitle = HtmlTitle;
            valueBundle.AllowFastForward = AllowFastFoward;
            valueBundle.EnableSkipControls = EnableSkipControls;
            valueBundle.SkipDuration = SkipDuration;
            valueBundle.SmartPlayerTheme = SmartPlayerTheme;
            valueBundle.NumberMarkerEntries = NumberMarkerEntries;
            valueBundle.TOCInitiallyVisible = TOCInitiallyVisible;
            valueBundle.TOCPosition = TOCPosition;
            valueBundle.MarkerDisplay = MarkerDisplay;
            valueBundle.AllowCommentsForScreencast = AllowCommentsForScreencast;
            valueBundle.LibraryThumbnailType = LibraryThumbnailType;
            valueBundle.LibraryThumbnailFileLocation = LibraryThumbnailFileLocation;

            // The bundle goes straight to the backend; the event args are not read.
            _nuevo.BundleUIUpdate(valueBundle);
        }

        private void UpdateValidDimensionsHandler(object sender, UpdateValidDimensionsEventArgs args)
        {
            // Only the valid values change; VideoWidth and VideoHeight keep what the user entered.
            ValidWidth = args.ValidWidth;
            ValidHeight = args.ValidHeight;
        }

        private void UpdateValidBitrateHandler(object sender, UpdateValidBitrateEventArgs args)
        {
            // Only lowers the bitrate: 5000 with a valid bitrate of 4000 becomes 4000, while 3000
            // is kept.
            if (VideoEncodeBitrate > args.ValidBitrate)
            {
                VideoEncodeBitrate = args.ValidBitrate;
            }
        }

        private void UpdateValidEmbedDimensionsHandler(object sender, UpdateValidDimensionsEventArgs args)
        {
            // The ratio is set first so the EmbedWidth setter, with the lock on, derives a height
            // from the new ratio; EmbedHeight is then assigned, replaces that height, and its own
            // coupling recomputes the width from it.
            EmbedAspectRatio = (double)args.ValidWidth / (double)args.ValidHeight;
            EmbedWidth = args.ValidWidth;
            EmbedHeight = args.ValidHeight;
        }

        private void UpdateCaptionBarProportionHandler(object sender, UpdateCaptionBarAreaProportionEventArgs args)
        {
            // Runs when the backend answers RequestCaptionAreaProportion; the property setter also
            // recomputes the derived limits.
            EmbedCaptionAreaProportion = args.EmbedCaptionAreaProportion;
        }

        private void UpdateControllerHeightHandler(object sender, UpdateControllerHeightEventArgs args)
        {
            // Runs when the backend answers RequestControllerHeight; the property setter also
            // recomputes the derived limits.
            ControlBarHeight = args.ControllerHeight;
        }

        private void UpdateCaptionsUnderVideoRestrictions()
        {
            // While loading, the many setter calls would each recompute from a half-loaded state,
            // so InitUIHandler calls this once at the end instead.
            if (_isInitializingControls)
            {
                return;
            }

            // Different cases are handled here for calculating the minimum and maximum video dimensions.

            // 1) If the caption area is both specified as "under video" and has captions added, then
            // the bottom of the embedded video is taken up by the caption area and controller bar.
            // The amount of the entire embedded video that the caption bar takes up is given by the
            // proportion found when the minimum and maximum size the embedded video can be is requested
            // from Nuevo_FFMpeg.
            //
            // 2) If the caption area is set to "under video" and the embedded video must accomodate a
            // playback interactivity feature, then the size of the video is determined by the prooportion
            // of the minimum/maximum size returned from Nuevo_FFMpeg for the height. The width just takes
            // the same proportion, since the width is just as valid a size as the height.
            //
            // 3) If the caption area is under the video and lock aspect ratio is checked, then the height
            // (or width) calculation is completely isolated from the width (or height) cacluation. For the
            // edge cases of the minimum and maximum sizes, the code ensures that a value exactly at an edge
            // of the min/max rectangle can remain isolated.

            // NOTE: Minimum/maximum height/width is relative to the video height/width
            // (therefore, the control bar and caption area content are not part of this calculation).

            var nMinimumWidth = MinimumWidth;
            // Working copies: the plain limits are read once and only these copies are adjusted.
            var nMinimumHeight = MinimumHeight;
            var nMaximumWidth = MaximumWidth;
            var nMaximumHeight = MaximumHeight;

            // Since closed captions don't appear over the lower third of the video, the
            // instructional elements that need this (quizzing, TOC) need at at least the
            // minimum width or they will lose functionality.
            if (TableOfContents || Quizzing)
            {
                // A table of contents or quiz replaces the plain minimums with the quiz and
                // table-of-contents minimums, even if those are smaller.
                nMinimumWidth = MinimumQuizOrTOCWidth;
                nMinimumHeight = MinimumQuizOrTOCHeight;
            }

            // With captions under the video the minimum embed height is at least the plain minimum
            // plus bar and caption strip: 200 + 30 + 0.25 * 200 = 280, which Ceiling keeps at 280.
            if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo)
            {
                nMinimumHeight = Math.Max(Ceiling(MinimumHeight + ControlBarHeight + (EmbedCaptionAreaProportion * MinimumHeight)), nMinimumHeight);
            }

            // This is set at the end, but is used within the calculations prior to that.
            var nMinimumEmbedWidthCaptionsUnderVideo = nMinimumWidth;
            // These start as the plain or quiz-adjusted limits and are only tightened by the
            // ratio-based bounds below.
            var nMinimumEmbedHeightCaptionsUnderVideo = nMinimumHeight;
            var nMaximumEmbedWidthCaptionsUnderVideo = nMaximumWidth;
            var nMaximumEmbedHeightCaptionsUnderVideo = nMaximumHeight;
            if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo && IsEmbedAspectRatioLocked && EmbedAspectRatio != 0 && EmbedCaptionAreaProportion != 0)
            {
                // With the embed ratio locked, the narrowest embed is the one whose height reaches
                // the minimum: (280 - 30) * 1.7778 / 1.25 is about 355.6, rounded up to 356, used
                // only if above the plain minimum width.
                nMinimumEmbedWidthCaptionsUnderVideo = Math.Max(Ceiling((nMinimumHeight - ControlBarHeight) * EmbedAspectRatio / (1 + EmbedCaptionAreaProportion)), nMinimumEmbedWidthCaptionsUnderVideo);
            }

            // Each of these calculated values must be set to the embed width/height properties, so that the UI has access to the values.
            MinimumEmbedWidthCaptionsUnderVideo = nMinimumEmbedWidthCaptionsUnderVideo;

            if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo && IsEmbedAspectRatioLocked && EmbedAspectRatio != 0 && EmbedCaptionAreaProportion != 0)
            {
                // Likewise the widest embed is limited by the maximum height: (1080 - 30) * 1.7778
                // / 1.25 is about 1493.3, rounded down to 1493 unless the plain maximum is
                // smaller.
                nMaximumEmbedWidthCaptionsUnderVideo = Math.Min(Floor((nMaximumHeight - ControlBarHeight) * EmbedAspectRatio / (1 + EmbedCaptionAreaProportion)), nMaximumEmbedWidthCaptionsUnderVideo);
            }

            // Each of these calculated values must be set to the embed width/height properties, so that the UI has access to the values.
            MaximumEmbedWidthCaptionsUnderVideo = nMaximumEmbedWidthCaptionsUnderVideo;

            if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo && IsEmbedAspectRatioLocked && EmbedAspectRatio != 0)
            {
                // The minimum height implied by the minimum width: 320 * 1.25 / 1.7778 + 30 = 255,
                // kept only if above the 280 from before; unlike the width bounds, this one also
                // applies with a zero proportion.
                nMinimumEmbedHeightCaptionsUnderVideo = Math.Max(Ceiling(nMinimumWidth * (1 + EmbedCaptionAreaProportion) / EmbedAspectRatio + ControlBarHeight), nMinimumEmbedHeightCaptionsUnderVideo);
            }

            // Each of these calculated values must be set to the embed width/height properties, so that the UI has access to the values.
            MinimumEmbedHeightCaptionsUnderVideo = nMinimumEmbedHeightCaptionsUnderVideo;

            if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo && IsEmbedAspectRatioLocked && EmbedAspectRatio != 0)
            {
                // The maximum height implied by the maximum width: 1920 * 1.25 / 1.7778 + 30 =
                // 1380, and Math.Min keeps the smaller plain maximum of 1080.
                nMaximumEmbedHeightCaptionsUnderVideo = Math.Min(Floor(nMaximumWidth * (1 + EmbedCaptionAreaProportion) / EmbedAspectRatio + ControlBarHeight), nMaximumEmbedHeightCaptionsUnderVideo);
            }

            // Each of these calculated values must be set to the embed width/height properties, so that the UI has access to the values.
            MaximumEmbedHeightCaptionsUnderVideo = nMaximumEmbedHeightCaptionsUnderVideo;
        }

        #endregion

        #region IDataErrorInfo Implementation

        // The idea behind this interface is that each view model property has a string associated with it, that is first checked before the value
        // gets recorded to the corresponding view model property. If the value is valid, then no error string is returned; if the value is invalid,
        // then we return an error string.

        // This is a rule that is only used when the value of the entire view model is being vetted (the indexer below applies only to a particular
        // view model property). Here, no error is reported for the view model as a whole.
        public string Error => null;

        // Encapsulates logic, returns error strings of some settings
        public string this[string columnName]
        {
            // WPF bindings that validate on data errors call this with a property name; the first
            // failing rule in a branch wins and null means valid. Several branches ask the backend
            // for valid dimensions on failure, so reading an error can start a backend request.
            get
            {
                string error = null;
                // Quality must lie within the loaded range, both ends included.
                if (columnName == nameof(VideoEncodeQuality))
                {
                    if (VideoEncodeQuality < VideoEncodeQualityMin || VideoEncodeQuality > VideoEncodeQualityMax)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Enter_Quality_Between, VideoEncodeQualityMin, VideoEncodeQualityMax);
                    }
                }
                else if (columnName == nameof(VideoEncodeBitrate))
                {
                    // Range errors take priority over the level check, so the backend is asked
                    // about the level only for bitrates inside the range.
                    if (VideoEncodeBitrate < VideoEncodeBitrateMin || VideoEncodeBitrate > VideoEncodeBitrateMax)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Bitrate_Between, VideoEncodeBitrateMin, VideoEncodeBitrateMax);
                    }
                    else if (!_nuevo.CanSwitchToH264Level(EncodingLevel, VideoWidth, VideoHeight, FrameRate, VideoEncodeBitrate))
                    {
                        error = WPFElementsRes.Properties.Resources.IDS_Nuevo_H264_Warning;
                    }
                }
                else if (columnName == nameof(KeyframeRate))
                {
                    if (KeyframeRate < KeyframeRateMin || KeyframeRate > KeyframeRateMax)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Enter_Keyframe_Rate, KeyframeRateMin, KeyframeRateMax);
                    }
                }
                else if (columnName == nameof(EmbedWidth))
                {
                    // A width outside the derived range reports that range when captions are under
                    // the video; otherwise, including an in-range width in that layout, the quiz
                    // and table-of-contents minimum and then the plain range are checked.
                    if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo && (EmbedWidth < MinimumEmbedWidthCaptionsUnderVideo || EmbedWidth > MaximumEmbedWidthCaptionsUnderVideo))
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Embed_Width_CaptionsUnderVideo, MinimumEmbedWidthCaptionsUnderVideo, MaximumEmbedWidthCaptionsUnderVideo);
                    }
                    else if ((TableOfContents || Quizzing) && EmbedWidth < MinimumQuizOrTOCWidth)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Embedded_Quiz_Width_TOC, MinimumQuizOrTOCWidth, MaximumWidth);
                    }
                    else if (EmbedWidth < MinimumWidth || EmbedWidth > MaximumWidth)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Enter_Width_Between, MinimumWidth, MaximumWidth);
                    }
                }
                else if (columnName == nameof(EmbedHeight))
                {
                    // Same order of checks as for the embed width, using the height limits.
                    if (Captions && ClosedCaptioning == ClosedCaptionType.UnderVideo && (EmbedHeight < MinimumEmbedHeightCaptionsUnderVideo || EmbedHeight > MaximumEmbedHeightCaptionsUnderVideo))
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Embed_Height_CaptionsUnderVideo, MinimumEmbedHeightCaptionsUnderVideo, MaximumEmbedHeightCaptionsUnderVideo);
                    }
                    else if ((TableOfContents || Quizzing) && EmbedHeight < MinimumQuizOrTOCHeight)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Embedded_Quiz_Height_TOC, MinimumQuizOrTOCHeight, MaximumHeight);
                    }
                    else if (EmbedHeight < MinimumHeight || EmbedHeight > MaximumHeight)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Enter_Height_Between, MinimumHeight, MaximumHeight);
                    }
                }
                else if (columnName == nameof(VideoWidth))
                {
                    // Video dimensions must also be even, and only a size that passes the range
                    // and evenness checks is put to the backend's level check.
                    if ((TableOfContents || Quizzing) && VideoWidth < MinimumQuizOrTOCWidth)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Video_Width_Quiz_TOC, MinimumQuizOrTOCWidth, MaximumWidth);
                    }
                    else if (VideoWidth < MinimumWidth || VideoWidth > MaximumWidth)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Enter_Width_Between, MinimumWidth, MaximumWidth);
                    }
                    else if (VideoWidth % 2 == 1)
                    {
                        error = WPFElementsRes.Properties.Resources.IDS_Enter_Even_Number;
                    }
                    else if (VideoWidth > 0 && VideoHeight > 0)
                    {
                        // In quality mode zero is passed in place of the bitrate.
                        if (!_nuevo.CanSwitchToH264Level(
                            EncodingLevel,
                            VideoWidth,
                            VideoHeight,
                            FrameRate,
                            (EncodingMode == EncodingMode.Bitrate) ? VideoEncodeBitrate : 0))
                        {
                            // A failed level check also asks the backend for dimensions that fit,
                            // which arrive through UpdateValidDimensionsHandler as the new
                            // ValidWidth and ValidHeight.
                            _nuevo.RequestValidDimensions(EncodingLevel, VideoWidth, VideoHeight, FrameRate);
                            error = WPFElementsRes.Properties.Resources.IDS_H264_Level_Constraint;
                        }
                    }
                }
                else if (columnName == nameof(VideoHeight))
                {
                    if ((TableOfContents || Quizzing) && VideoHeight < MinimumQuizOrTOCHeight)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Video_Height_Quiz_TOC, MinimumQuizOrTOCHeight, MaximumHeight);
                    }
                    else if (VideoHeight < MinimumHeight || VideoHeight > MaximumHeight)
                    {
                        error = String.Format(WPFElementsRes.Properties.Resources.IDS_Enter_Height_Between, MinimumHeight, MaximumHeight);
                    }
                    else if (VideoHeight % 2 == 1)
                    {
                        error = WPFElementsRes.Properties.Resources.IDS_Enter_Even_Number;
                    }
                    else if (VideoWidth > 0 && VideoHeight > 0)
                    {
                        // Same level check and backend request as for the width, so either
                        // dimension can report the constraint.
                        if (!_nuevo.CanSwitchToH264Level(
                            EncodingLevel,
                            VideoWidth,
                            VideoHeight,
                            FrameRate,
                            (EncodingMode == EncodingMode.Bitrate) ? VideoEncodeBitrate : 0))
                        {
                            _nuevo.RequestValidDimensions(EncodingLevel, VideoWidth, VideoHeight, FrameRate);
                            error = WPFElementsRes.Properties.Resources.IDS_H264_Level_Constraint;
                        }
                    }
                }
                else if (columnName == nameof(EncodingLevel))
                {
                    // The level check is skipped only when the preset path and edited dimensions
                    // are both in use.
                    if (!IsPresetPath || !IsUsingEditingDimensions)
                    {
                        if (!_nuevo.CanSwitchToH264Level(
                            EncodingLevel,
                            VideoWidth,
                            VideoHeight,
                            FrameRate,
                            (EncodingMode == EncodingMode.Bitrate) ? VideoEncodeBitrate : 0))
                        {
                            _nuevo.RequestValidDimensions(EncodingLevel, VideoWidth, VideoHeight, FrameRate);
                            error = WPFElementsRes.Properties.Resources.IDS_Nuevo_Maximum_Constraint;
                        }
                    }
                }
                else if (columnName == nameof(FrameRate))
                {
                    // Same condition and check as for the level, reported with the frame-rate
                    // message.
                    if (!IsPresetPath || !IsUsingEditingDimensions)
                    {
                        if (!_nuevo.CanSwitchToH264Level(
                            EncodingLevel,
                            VideoWidth,
                            VideoHeight,
                            FrameRate,
                            (EncodingMode == EncodingMode.Bitrate) ? VideoEncodeBitrate : 0))
                        {
                            _nuevo.RequestValidDimensions(EncodingLevel, VideoWidth, VideoHeight, FrameRate);
                            error = WPFElementsRes.Properties.Resources.IDS_H264_Frame_Constraint;
                        }
                    }
                }
                else if (columnName == nameof(TableOfContents))
                {
                    // A table of contents is checked only while on; embed sizes are checked only
                    // with automatic embed sizing off, and video sizes only while the original
                    // dimensions are in use.
                    if (TableOfContents)
                    {
                        if (EmbedWidth < MinimumQuizOrTOCWidth && !IsAutoCalculateEmbedDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_TOC_Width_Error, MinimumQuizOrTOCWidth, MaximumWidth);
                        }
                        else if (EmbedHeight < MinimumQuizOrTOCHeight && !IsAutoCalculateEmbedDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_TOC_Height_Error, MinimumQuizOrTOCHeight, MaximumHeight);
                        }
                        else if (VideoWidth < MinimumQuizOrTOCWidth && !IsUsingEditingDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_TOC_Video_Width_Error, MinimumQuizOrTOCWidth, MaximumWidth);
                        }
                        else if (VideoHeight < MinimumQuizOrTOCHeight && !IsUsingEditingDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_TOC_Video_Height_Error, MinimumQuizOrTOCHeight, MaximumHeight);
                        }
                    }
                }
                else if (columnName == nameof(Quizzing))
                {
                    if (Quizzing)
                    {
                        // Producing multiple files based on markers rules out quizzing before any
                        // size check.
                        if (MultipleFilesBasedOnMarkers)
                        {
                            error = WPFElementsRes.Properties.Resources.IDS_Nuevo_Quiz_Multiple_Files_Error;
                        }
                        else if (EmbedWidth < MinimumQuizOrTOCWidth && !IsAutoCalculateEmbedDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Quiz_Width_Error, MinimumQuizOrTOCWidth, MaximumWidth);
                        }
                        else if (EmbedHeight < MinimumQuizOrTOCHeight && !IsAutoCalculateEmbedDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Quiz_Height_Error, MinimumQuizOrTOCHeight, MaximumHeight);
                        }
                        else if (VideoWidth < MinimumQuizOrTOCWidth && !IsUsingEditingDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Video_Width_Error, MinimumQuizOrTOCWidth, MaximumWidth);
                        }
                        else if (VideoHeight < MinimumQuizOrTOCHeight && !IsUsingEditingDimensions)
                        {
                            error = String.Format(WPFElementsRes.Properties.Resources.IDS_Nuevo_Video_Height_Error, MinimumQuizOrTOCHeight, MaximumHeight);
                        }
                    }
                }
                else if (columnName == nameof(MultipleFilesBasedOnMarkers))
                {
                    // The same conflict is reported from the other side, so whichever of the two
                    // fields is validated shows an error.
                    if (MultipleFilesBasedOnMarkers && Quizzing)
                    {
                        error = WPFElementsRes.Properties.Resources.IDS_Nuevo_Multiple_Files_Quiz;
                    }
                }
                // Null when no rule failed or the name matches none of the branches.
                return error;
            }
        }

        #endregion

    }
}
