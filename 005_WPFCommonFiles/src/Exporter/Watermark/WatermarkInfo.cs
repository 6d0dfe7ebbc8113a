/*
 * Holds the watermark's scale, opacity and offsets as fractions, with defaults of 1, 0.5, 0.9 and
 * 0.8, along with an image path and an include flag that starts false. When no custom image path
 * is set, ImagePath falls back to watermark.png in the media images folder.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using InteropDependencies.ApplicationInfo;

namespace WPFCommonFiles.Exporter.Watermark
{
    public class WatermarkInfo
    {
        public const double Default_Scale = 1;
        public const double Default_Opacity = 0.5;
        public const double Default_XOffset = 0.9;
        public const double Default_YOffset = 0.8;

        private const string _defaultWatermarkFile = "watermark.png";

        /// <summary>
        /// This Lazy will be instantiated when the value is retrieved for the first time
        /// </summary>
        private readonly Lazy<string> _defaultWatermarkImagePath;
        private string _imagePath;
        public double Scale { get; set; } = Default_Scale;
        public double Opacity { get; set; } = Default_Opacity;
        public double XOffset { get; set; } = Default_XOffset;
        public double YOffset { get; set; } = Default_YOffset;

        public WatermarkInfo(IProgramInfoGate programInfoGate)
        {
            if (programInfoGate == null)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }
            // The folder lookup is deferred and cached, so the gate is asked at most once, and
            // only if the default path is ever read.
            _defaultWatermarkImagePath = new Lazy<string>(() => Path.Combine(programInfoGate.GetMediaFolderForImages(), _defaultWatermarkFile));

        }
        public string ImagePath
        {
            get
            {
                // Setting the path to null or empty brings back the default path instead of
                // leaving no image.
                return string.IsNullOrEmpty(_imagePath) ? _defaultWatermarkImagePath.Value : _imagePath;
            }

            set
            {
                _imagePath = value;
            }
        }
        public bool IncludeWatermark { get; set; } = false;
    }
}
