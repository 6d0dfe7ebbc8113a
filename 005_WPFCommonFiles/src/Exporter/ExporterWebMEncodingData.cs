/*
 * Holds the WebM encoding values the exporter edits (frame rate, keyframe rate, video quality,
 * transparent background) and raises change notifications when they change. IsValid and
 * FixWithDefaultValueIfInvalid share the three private range checks, so a value that fails IsValid
 * is the one the fix resets. VideoQualityThresholdExceeded is computed from VideoQuality, so the
 * VideoQuality setter raises its change notification by hand.
 */
using Newtonsoft.Json;

namespace WPFCommonFiles.Exporter
{
    public class ExporterWebMEncodingData : ExporterSettingsData
    {
        /// <summary>
        /// Quality above this value (76 to 100) is still valid but sets
        /// VideoQualityThresholdExceeded, for example 80 &gt; 75 gives true.
        /// </summary>
        public const int VideoQualityThreshold = 75;

        /// <summary>
        /// The starting values 30, 2 and 60 match the defaults that FixWithDefaultValueIfInvalid
        /// writes back.
        /// </summary>
        private int _frameRate = 30;
        private int _keyframeRate = 2;
        private int _videoQuality = 60;
        private bool _transparentBackground = true;

        private const int DefaultKeyframeRate = 2;

        public int FrameRate
        {
            get => _frameRate;
            set => SetProperty(ref _frameRate, value);
        }

        public int KeyframeRate
        {
            get => _keyframeRate;
            set => SetProperty(ref _keyframeRate, value);
        }

        public int VideoQuality
        {
            get => _videoQuality;
            set
            {
                // SetProperty returns true only when the stored value changed, so the dependent
                // flag is announced only on a real change.
                if (SetProperty(ref _videoQuality, value))
                {
                    RaisePropertyChanged(nameof(VideoQualityThresholdExceeded));
                }
            }
        }

        /// <summary>
        /// Derived from VideoQuality, so it is kept out of the JSON and rebuilt from the saved
        /// quality on load.
        /// </summary>
        [JsonIgnore]
        public bool VideoQualityThresholdExceeded => VideoQuality > VideoQualityThreshold;

        public bool TransparentBackground
        {
            get => _transparentBackground;
            set => SetProperty(ref _transparentBackground, value);
        }

        /// <inheritdoc />
        public override bool IsValid()
        {
            // The && chain stops at the first failing check.
            return FrameRateIsValid() && KeyframeRateIsValid() && VideoQualityIsValid();
        }

        /// <inheritdoc />
        public override void FixWithDefaultValueIfInvalid()
        {
            // Each field is checked and reset on its own, so valid fields keep their values; for
            // example FrameRate 0 becomes 30 while KeyframeRate 5 stays 5.
            if (!FrameRateIsValid())
            {
                FrameRate = 30;
            }

            if (!KeyframeRateIsValid())
            {
                KeyframeRate = DefaultKeyframeRate;
            }

            if (!VideoQualityIsValid())
            {
                VideoQuality = 60;
            }
        }

        private bool FrameRateIsValid()
        {
            return FrameRate >= 1 && FrameRate <= 60;
        }

        private bool KeyframeRateIsValid()
        {
            return KeyframeRate >= 1 && KeyframeRate <= 10;
        }

        private bool VideoQualityIsValid()
        {
            // Zero is rejected, so the valid range is 1 to 100; VideoQuality 0 is reset to 60.
            return VideoQuality > 0 && VideoQuality <= 100;
        }
    }
}
