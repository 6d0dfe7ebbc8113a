// Stand-in for the native encoder's settings proxies: each keeps the values it is given in memory.
using System;

namespace ObsaDex.Luma
{
    public class WebmExporterSettings : AIExporterSettings
    {
        public WebmExporterSettings() : base(IntPtr.Zero, false) { }

        public int OutputWidth { get; private set; }
        public int OutputHeight { get; private set; }
        public float OutputFrameRate { get; private set; }
        public int KeyframeInterval { get; private set; }
        public int VideoQuality { get; private set; }
        public int AudioBitrate { get; private set; }
        public bool ExportWithTransparentCanvas { get; private set; }

        public void SetOutputWidth(int width) => OutputWidth = width;
        public void SetOutputHeight(int height) => OutputHeight = height;
        public void SetOutputFrameRate(float frameRate) => OutputFrameRate = frameRate;
        public void SetKeyframeInterval(int interval) => KeyframeInterval = interval;
        public void SetVideoQuality(int quality) => VideoQuality = quality;
        public void SetAudioBitrate(int bitrate) => AudioBitrate = bitrate;
        public void SetExportWithTransparentCanvas(bool transparent) => ExportWithTransparentCanvas = transparent;
    }

    public class GIFExporterSettings : AIExporterSettings
    {
        public GIFExporterSettings() : base(IntPtr.Zero, false) { }

        public int OutputWidth { get; private set; }
        public int OutputHeight { get; private set; }
        public float OutputFrameRate { get; private set; }
        public int LoopCount { get; private set; }

        public void SetOutputWidth(int width) => OutputWidth = width;
        public void SetOutputHeight(int height) => OutputHeight = height;
        public void SetOutputFrameRate(float frameRate) => OutputFrameRate = frameRate;
        public void SetLoopCount(int loopCount) => LoopCount = loopCount;
    }

    public class M4AExporterSettings : AIExporterSettings
    {
        public M4AExporterSettings() : base(IntPtr.Zero, false) { }

        public int BitRate { get; private set; }

        public void SetBitRate(int bitRate) => BitRate = bitRate;
    }

    public class WAVExporterSettings : AIExporterSettings
    {
        public WAVExporterSettings() : base(IntPtr.Zero, false) { }
    }
}
