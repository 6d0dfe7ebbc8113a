namespace InteropDependencies.Nuevo
{
    /// <summary>
    /// Specifies the display mode.
    /// </summary>
    public enum NuevoDisplayMode
    {
        /// <summary>
        /// Normal.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Preset.
        /// </summary>
        Preset = 1,
        /// <summary>
        /// Screencast.
        /// </summary>
        Screencast = 2,
    }

    /// <summary>
    /// H264 AVC/MPEG-4 Level
    /// </summary>
    public enum H264Level
    {
        /// <summary>
        /// Automatic (based on dimensions, frame rate, and bitrate).
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Level 1
        /// </summary>
        L1 = 1,
        /// <summary>
        /// Level 1b
        /// </summary>
        L1_b = 2,
        /// <summary>
        /// Level 1.1
        /// </summary>
        L1_1 = 3,
        /// <summary>
        /// Level 1.2
        /// </summary>
        L1_2 = 4,
        /// <summary>
        /// Level 1.3
        /// </summary>
        L1_3 = 5,
        /// <summary>
        /// Level 2
        /// </summary>
        L2 = 6,
        /// <summary>
        /// Level 2.1
        /// </summary>
        L2_1 = 7,
        /// <summary>
        /// Level 2.2
        /// </summary>
        L2_2 = 8,
        /// <summary>
        /// Level 3
        /// </summary>
        L3 = 9,
        /// <summary>
        /// Level 3.1
        /// </summary>
        L3_1 = 10,
        /// <summary>
        /// Level 3.2
        /// </summary>
        L3_2 = 11,
        /// <summary>
        /// Level 4
        /// </summary>
        L4 = 12,
        /// <summary>
        /// Level 4.1
        /// </summary>
        L4_1 = 13,
        /// <summary>
        /// Level 4.2
        /// </summary>
        L4_2 = 14,
        /// <summary>
        /// Level 5
        /// </summary>
        L5 = 15,
        /// <summary>
        /// Level 5.1
        /// </summary>
        L5_1 = 16
    }

    /// <summary>
    /// H264 AVC/MPEG-4 Profile
    /// </summary>
    public enum H264Profile
    {
        /// <summary>
        /// Baseline.
        /// </summary>
        Baseline = 0,
        /// <summary>
        /// Main.
        /// </summary>
        Main = 1,
        /// <summary>
        /// High.
        /// </summary>
        High = 2,
    };

    /// <summary>
    /// Valid audio output bitrates.
    /// </summary>
    public enum AudioOutputBitrate
    {
        /// <summary>
        /// 6kbps.
        /// </summary>
        _6kb = 0,
        /// <summary>
        /// 7kbps.
        /// </summary>
        _7kb = 1,
        /// <summary>
        /// 8kbps.
        /// </summary>
        _8kb = 2,
        /// <summary>
        /// 10kbps.
        /// </summary>
        _10kb = 3,
        /// <summary>
        /// 12kbps.
        /// </summary>
        _12kb = 4,
        /// <summary>
        /// 14kbps.
        /// </summary>
        _14kb = 5,
        /// <summary>
        /// 16kbps.
        /// </summary>
        _16kb = 6,
        /// <summary>
        /// 20kbps.
        /// </summary>
        _20kb = 7,
        /// <summary>
        /// 24kbps.
        /// </summary>
        _24kb = 8,
        /// <summary>
        /// 28kbps.
        /// </summary>
        _28kb = 9,
        /// <summary>
        /// 32kbps.
        /// </summary>
        _32kb = 10,
        /// <summary>
        /// 40kbps.
        /// </summary>
        _40kb = 11,
        /// <summary>
        /// 48kbps.
        /// </summary>
        _48kb = 12,
        /// <summary>
        /// 56kbps.
        /// </summary>
        _56kb = 13,
        /// <summary>
        /// 64kbps.
        /// </summary>
        _64kb = 14,
        /// <summary>
        /// 80kbps.
        /// </summary>
        _80kb = 15,
        /// <summary>
        /// 96kbps.
        /// </summary>
        _96kb = 16,
        /// <summary>
        /// 112kbps.
        /// </summary>
        _112kb = 17,
        /// <summary>
        /// 128kbps.
        /// </summary>
        _128kb = 18,
        /// <summary>
        /// 160kbps.
        /// </summary>
        _160kb = 19,
        /// <summary>
        /// 192kbps.
        /// </summary>
        _192kb = 20,
        /// <summary>
        /// 224kbps.
        /// </summary>
        _224kb = 21,
        /// <summary>
        /// 256kbps.
        /// </summary>
        _256kb = 22,
        /// <summary>
        /// 320kbps.
        /// </summary>
        _320kb = 23,
        /// <summary>
        /// 384kbps.
        /// </summary>
        _384kb = 24,
        /// <summary>
        /// 448kbps.
        /// </summary>
        _448kb = 25,
        /// <summary>
        /// 512kbps.
        /// </summary>
        _512kb = 26,
        /// <summary>
        /// 1024kbps.
        /// </summary>
        _1024kb = 27
    };

    /// <summary>
    /// All supported color conversion modes.
    /// </summary>
    public enum ColorConversionMode
    {
        /// <summary>
        /// ITU-R BT.709-5
        /// </summary>
        Hdtv = 0,

        /// <summary>
        /// ITU-R BT.601-6
        /// </summary>
        Ntsc = 1
    };


    /// <summary>
    /// Encoding mode.
    /// </summary>
    public enum EncodingMode
    {
        /// <summary>
        /// Quality
        /// </summary>
        Quality = 0,
        /// <summary>
        /// Bitrate
        /// </summary>
        Bitrate = 1
    };

    /// <summary>
    /// Player end actions.
    /// </summary>
    public enum EndActionType
    {
        /// <summary>
        /// Stop
        /// </summary>
        StopClip = 0,
        /// <summary>
        /// Stop (with Replay button).
        /// </summary>
        Replay = 1,
        /// <summary>
        /// Loop
        /// </summary>
        LoopPlayback = 2,
        /// <summary>
        /// Go to URL
        /// </summary>
        GotoUrl = 3
    };

    /// <summary>
    /// TOC position settings.
    /// </summary>
    public enum TOCPosition
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left,
        /// <summary>
        /// Right.
        /// </summary>
        Right
    }

    /// <summary>
    /// Different types of thumbnail.
    /// </summary>
    public enum ThumbnailType
    {
        /// <summary>
        /// The first frame.
        /// </summary>
        AutomaticThumbnail,
        /// <summary>
        /// A file.
        /// </summary>
        ThumbnailFile
    }

    /// <summary>
    /// Closed caption types.
    /// </summary>
    public enum ClosedCaptionType
    {
        /// <summary>
        /// Closed Captions (Adobe FLV Captions).
        /// </summary>
        OverVideo,
        /// <summary>
        /// Burned Into Video.
        /// </summary>
        BurnedInVideo,
        /// <summary>
        /// Closed Under Video (MP4 Captions).
        /// </summary>
        UnderVideo
    }

    /// <summary>
    /// Values are explicit, so they stay stable if they are persisted or passed across a boundary.
    /// </summary>
    public enum MarkerDisplay
    {
        Text = 0,
        TextThumbnail = 1,
        Thumbnail = 2
    }

    /// <summary>
    /// Only one theme is defined; 0 is also the default value, so an unset field reads as Remix.
    /// </summary>
    public enum NuevoOutputTheme
    {
        Remix = 0,
    }
}
