using System;
using System.Windows;

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// A video file the host hands to an output module: where it is, how long it runs, its frame
    /// count, size and format, and the captions file that goes with it (null when there is none).
    /// </summary>
    public class VideoMetadata : FileMetadata
    {
        public VideoMetadata(string filePath, TimeSpan duration, int frameCount, Size dimensions, FileFormat format, string captionsFilePath)
        {
            FilePath = filePath;
            Duration = duration;
            FrameCount = frameCount;
            Dimensions = dimensions;
            Format = format;
            CaptionsFilePath = captionsFilePath;
        }

        public string FilePath { get; }

        public TimeSpan Duration { get; }

        public int FrameCount { get; }

        public Size Dimensions { get; }

        public FileFormat Format { get; }

        public string CaptionsFilePath { get; }
    }
}
