/*
 * Holds the video encoding settings for an export settings panel: frame rate, keyframe rate and
 * quality, plus a derived keyframe interval and a flag for quality above 75. The constructor sets
 * the tab title, and Initialize replaces the default frame rate of 30 with the one from the
 * injected rates provider.
 */
using System;
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// ViewModel for Video Settings panel
    /// </summary>
    public class ExporterVideoSettingsViewModel : ExporterSettingsViewModel
    {
        public const int VideoQualityThreshold = 75;

        /// <summary>
        /// Strictly greater than the threshold, so a quality of exactly 75 does not count as
        /// exceeded.
        /// </summary>
        public bool VideoQualityThresholdExceeded => this.VideoQuality > VideoQualityThreshold;

        private readonly IProjectRatesProvider _projectRatesProvider;

        /// <summary>
        /// Construct a new ExporterVideoSettingsViewModel
        /// </summary>
        public ExporterVideoSettingsViewModel(IProjectRatesProvider projectRatesProvider)
        {
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            Title = WPFElementsRes.Properties.Resources.IDS_Exporter_Dialog_Tab_Header_Encoding;
        }

        public override void Initialize()
        {
            // Call this after construction to use the project's frame rate; until then FrameRate
            // keeps its default of 30.
            this.FrameRate = _projectRatesProvider.FrameRate;
        }

        private int _frameRate = 30;

        /// <summary>
        /// FrameRate getter setter
        /// </summary>
        public int FrameRate
        {
            get => _frameRate;
            set => SetProperty(ref _frameRate, value);
        }

        /// <summary>
        /// Multiplied by FrameRate to give KeyFrameInterval, so the defaults give 5 × 30 = 150.
        /// </summary>
        private int _keyframeRate = 5;

        /// <summary>
        /// KeyframeRate getter setter
        /// </summary>
        public int KeyframeRate
        {
            get => _keyframeRate;
            set => SetProperty(ref _keyframeRate, value);
        }

        /// <summary>
        /// Read-only property for keyframe interval
        /// </summary>
        public int KeyFrameInterval => KeyframeRate * FrameRate;

        private int _videoQuality = 60;

        /// <summary>
        /// VideoQuality getter setter
        /// </summary>
        public int VideoQuality
        {
            get => _videoQuality;
            set
            {
                if (SetProperty(ref _videoQuality, value))
                {
                    // Runs only when SetProperty reports a change, so bindings to the threshold
                    // flag refresh together with VideoQuality.
                    RaisePropertyChanged(nameof(VideoQualityThresholdExceeded));
                }
            }
        }
    }
}
