/*
 * Shared constants for the exporter: the preset version and file extension, output file
 * extensions, the fixed export frame rate, profile and quality, and the allowed ranges for
 * dimensions, frame rates, keyframe rates and GIF loop counts.
 */
using System.Collections.Generic;
using ObsaDex.Luma;

namespace WPFCommonFiles.Exporter
{
    public static class ExporterDefines
    {
        public static System.Version ExporterPresetVersion { get; } = new System.Version(1, 1, 0);
        public const string ExporterPresetFileExtension = ".json";

        public const string ExporterMP4FileExtension = ".mp4";
        public const string ExporterGIFFileExtension = ".gif";
        public const string ExporterM4AFileExtension = ".m4a";
        public const string ExporterWebMFileExtension = ".webm";

        public const int ExportFrameRate = 30;
        public const MP4VideoProfile ExportProfile = MP4VideoProfile.High;
        public const int ExportVideoQuality = 60;

        /// <summary>
        /// Lower and upper bounds for output dimensions; the embed values add separate minimums and
        /// a maximum height.
        /// </summary>
        public const double MaxDimension = 4096;
        public const double MinDimension = 52;
        public const double MinEmbedWidthDimension = 640;
        public const double MinEmbedHeightDimension = 480;
        public const double MaxEmbedHeightDimension = 5012;

        public const double MaxMP4FrameRate = 60;
        public const double MinMP4FrameRate = 1;
        public const double MaxMP4KeyframeRate = 10;
        public const double MinMP4KeyframeRate = 1;

        public const double MaxGIFFrameRate = 30;
        public const double MinGIFFrameRate = 1;

        /// <summary>
        /// The six permitted GIF loop values, 0 through 5.
        /// </summary>
        public static readonly List<int> ValidGifLoop = new List<int>() { 0, 1, 2, 3, 4, 5 };
    }
}
