/*
 * Holds MP4 export settings with change notification: frame rate, keyframe rate, a GPU flag and a
 * quality value. IsValid needs a frame rate of 1 to 60, a keyframe rate of 1 to 10 and a quality
 * of 1 to 100. FixWithDefaultValueIfInvalid resets each failing value to its starting default (30,
 * 2 and 60) and keeps the valid ones. VideoQualityThresholdExceeded is derived from VideoQuality
 * and left out of JSON.
 */
using Newtonsoft.Json;

namespace WPFCommonFiles.Exporter
{
    public class ExporterMP4EncodingData : ExporterSettingsData
    {
        /// <summary>
        /// Public so other code can quote the same limit that VideoQualityThresholdExceeded tests.
        /// </summary>
        public const int VideoQualityThreshold = 75;
        private const int DefaultKeyframeRate = 2;

        private int _frameRate = 30;
        private int _keyframeRate = DefaultKeyframeRate;
        private bool _useGpuEncoding;
        private int _videoQuality = 60;

        public int FrameRate
        {
            get
            {
                return _frameRate;
            }
            set
            {
                SetProperty(ref _frameRate, value);
            }
        }

        public int KeyframeRate
        {
            get
            {
                return _keyframeRate;
            }

            set
            {
                SetProperty(ref _keyframeRate, value);
            }
        }

        public bool UseGpuEncoding
        {
            get
            {
                return _useGpuEncoding;
            }

            set
            {
                SetProperty(ref _useGpuEncoding, value);
            }
        }

        public int VideoQuality
        {
            get
            {
                return _videoQuality;
            }
            set
            {
                // SetProperty returns true only when the value really changes, so the derived flag
                // is announced only then; without this, bindings to the flag would not refresh.
                if (SetProperty(ref _videoQuality, value))
                {
                    RaisePropertyChanged(nameof(VideoQualityThresholdExceeded));
                }
            }
        }

        /// <summary>
        /// Read-only and derived, so JsonIgnore keeps it out of saved settings; quality 76 gives
        /// true and 75 gives false.
        /// </summary>
        [JsonIgnore]
        public bool VideoQualityThresholdExceeded
        {
            get
            {
                return VideoQuality > VideoQualityThreshold;
            }
        }

        public override bool IsValid()
        {
            return FrameRateIsValid() && KeyframeRateIsValid() && VideoQualityIsValid();
        }

        public override void FixWithDefaultValueIfInvalid()
        {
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
            // Zero fails this check and is reset to 60, while 100 passes.
            return VideoQuality > 0 && VideoQuality <= 100;
        }
    }
}
