/*
 * Holds an export's output size, which is either the project's own size or a custom width and
 * height. A custom size is validated against min and max bounds and, by default, must be even.
 * With KeepAspectRatio on, setting one side scales the other by the same ratio, rounded to an even
 * number, and each accepted change raises VideoDimensionChanged with both values.
 */
using Newtonsoft.Json;
using System;
namespace WPFCommonFiles.Exporter
{
    public class ExporterDimensionData : ExporterSettingsData
    {
        /// <summary>
        /// Defaults to true, and on its own it makes IsValid pass whatever Width and Height hold.
        /// </summary>
        public bool UseProjectDimension { get; set; } = true;
        
        /// <summary>
        /// Bounds default to 52 through 4096 on both sides. They are excluded from JSON and
        /// compared inclusively by DimensionIsValid.
        /// </summary>
        private double _minWidthDimension = 52;
        [JsonIgnore]
        public double MinWidthDimension
        {
            get => _minWidthDimension;
            set => SetProperty(ref _minWidthDimension, value);
        }

        private double _maxWidthDimension = 4096;
        [JsonIgnore]
        public double MaxWidthDimension
        {
            get => _maxWidthDimension;
            set => SetProperty(ref _maxWidthDimension, value);
        }

        private double _minHeightDimension = 52;
        [JsonIgnore]
        public double MinHeightDimension
        {
            get => _minHeightDimension;
            set => SetProperty(ref _minHeightDimension, value);
        }

        private double _maxHeightDimension = 4096;
        [JsonIgnore]
        public double MaxHeightDimension
        {
            get => _maxHeightDimension;
            set => SetProperty(ref _maxHeightDimension, value);
        }

        private int _width;
        public int Width
        {
            get => _width;
            set
            {
                // The ratio is taken from the old width before SetProperty replaces it; a current
                // width of 0 gives a ratio of 1.
                double ratio = _width != 0 ? (double)value / _width : 1.0;

                if (SetProperty(ref _width, value))
                {
                    // Example: width 1920 to 1280 with height 1080 gives a ratio of 0.667, and
                    // 1080 × 0.667 / 2 = 360, so the height becomes 720. The height is written to
                    // its field, so Width's change is not scaled back, and the Height notification
                    // is raised by hand.
                    _height = (int)(_keepAspectRatio ? Math.Round(_height * ratio / 2) * 2 : _height);
                    RaisePropertyChanged(nameof(Height));

                    VideoDimensionChanged?.Invoke(this, new VideoDimensionChangedArgs(_width, _height));
                }

            }
        }

        private int _height;
        public int Height
        {
            get => _height;
            set
            {
                // Mirror of the Width setter: the old height sets the ratio, and a height of 0
                // gives a ratio of 1.
                double ratio = _height != 0 ? (double)value / _height : 1.0;

                if (SetProperty(ref _height, value))
                {
                    // Writing the width field avoids the Width setter rescaling Height again.
                    _width = (int)(_keepAspectRatio ? Math.Round(_width * ratio / 2) * 2 : _width);
                    RaisePropertyChanged(nameof(Width));

                    VideoDimensionChanged?.Invoke(this, new VideoDimensionChangedArgs(_width, _height));
                }
            }
        }

        private bool _keepAspectRatio;
        public bool KeepAspectRatio
        {
            get => _keepAspectRatio;
            set => SetProperty(ref _keepAspectRatio, value);
        }

        private bool _isCustomDimension;
        public bool IsCustomDimension
        {
            get => _isCustomDimension;
            set => SetProperty(ref _isCustomDimension, value);
        }

        public event EventHandler<VideoDimensionChangedArgs>? VideoDimensionChanged;

        /// <summary>
        /// Sets both sides as given, with no aspect-ratio scaling or rounding, and raises both
        /// property notifications and one VideoDimensionChanged event.
        /// </summary>
        public void UpdateWidthAndHeight(int width, int height)
        {
            _width = width;
            _height = height;

            RaisePropertyChanged(nameof(Width));
            RaisePropertyChanged(nameof(Height));
            VideoDimensionChanged?.Invoke(this, new VideoDimensionChangedArgs(_width, _height));
        }

        private bool _enforceEvenNumberedDimensions = true; // some file formats require even-numbered dimensions

        [JsonIgnore]
        public bool EnforceEvenNumberedDimensions
        {
            get => _enforceEvenNumberedDimensions;
            set => SetProperty(ref _enforceEvenNumberedDimensions, value);
        }

        public override bool IsValid()
        {
            return UseProjectDimension || DimensionIsValid();
        }

        /// <summary>
        /// Example with the defaults: 1280x720 passes, 1281x720 fails the even rule, and 40x720
        /// fails the minimum width.
        /// </summary>
        bool DimensionIsValid()
        {
            return Width >= MinWidthDimension
                && Width <= MaxWidthDimension
                && Height >= MinHeightDimension
                && Height <= MaxHeightDimension
                && (!EnforceEvenNumberedDimensions || (Width % 2 == 0 && Height % 2 == 0));
        }

        /// <summary>
        /// An invalid custom size is not corrected; switching back to the project size makes
        /// IsValid true again.
        /// </summary>
        public override void FixWithDefaultValueIfInvalid()
        {
            if (!IsValid())
            {
                UseProjectDimension = true;
            }
        }
    }
}
