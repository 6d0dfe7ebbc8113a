namespace WPFTimeline.DataTypes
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
        LAuto = 0,
        /// <summary>
        /// Level 1
        /// </summary>
        L1 = 1,
        /// <summary>
        /// Level 1b
        /// </summary>
        L1b = 2,
        /// <summary>
        /// Level 1.1
        /// </summary>
        L11 = 3,
        /// <summary>
        /// Level 1.2
        /// </summary>
        L12 = 4,
        /// <summary>
        /// Level 1.3
        /// </summary>
        L13 = 5,
        /// <summary>
        /// Level 2
        /// </summary>
        L2 = 6,
        /// <summary>
        /// Level 2.1
        /// </summary>
        L21 = 7,
        /// <summary>
        /// Level 2.2
        /// </summary>
        L22 = 8,
        /// <summary>
        /// Level 3
        /// </summary>
        L3 = 9,
        /// <summary>
        /// Level 3.1
        /// </summary>
        L31 = 10,
        /// <summary>
        /// Level 3.2
        /// </summary>
        L32 = 11,
        /// <summary>
        /// Level 4
        /// </summary>
        L4 = 12,
        /// <summary>
        /// Level 4.1
        /// </summary>
        L41 = 13,
        /// <summary>
        /// Level 4.2
        /// </summary>
        L42 = 14,
        /// <summary>
        /// Level 5
        /// </summary>
        L5 = 15,
        /// <summary>
        /// Level 5.1
        /// </summary>
        L51 = 16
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
        Audio6kbps = 0,
        /// <summary>
        /// 7kbps.
        /// </summary>
        Audio7kbps = 1,
        /// <summary>
        /// 8kbps.
        /// </summary>
        Audio8kbps = 2,
        /// <summary>
        /// 10kbps.
        /// </summary>
        Audio10kbps = 3,
        /// <summary>
        /// 12kbps.
        /// </summary>
        Audio12kbps = 4,
        /// <summary>
        /// 14kbps.
        /// </summary>
        Audio14kbps = 5,
        /// <summary>
        /// 16kbps.
        /// </summary>
        Audio16kbps = 6,
        /// <summary>
        /// 20kbps.
        /// </summary>
        Audio20kbps = 7,
        /// <summary>
        /// 24kbps.
        /// </summary>
        Audio24kbps = 8,
        /// <summary>
        /// 28kbps.
        /// </summary>
        Audio28kbps = 9,
        /// <summary>
        /// 32kbps.
        /// </summary>
        Audio32kbps = 10,
        /// <summary>
        /// 40kbps.
        /// </summary>
        Audio40kbps = 11,
        /// <summary>
        /// 48kbps.
        /// </summary>
        Audio48kbps = 12,
        /// <summary>
        /// 56kbps.
        /// </summary>
        Audio56kbps = 13,
        /// <summary>
        /// 64kbps.
        /// </summary>
        Audio64kbps = 14,
        /// <summary>
        /// 80kbps.
        /// </summary>
        Audio80kbps = 15,
        /// <summary>
        /// 96kbps.
        /// </summary>
        Audio96kbps = 16,
        /// <summary>
        /// 112kbps.
        /// </summary>
        Audio112kbps = 17,
        /// <summary>
        /// 128kbps.
        /// </summary>
        Audio128kbps = 18,
        /// <summary>
        /// 160kbps.
        /// </summary>
        Audio160kbps = 19,
        /// <summary>
        /// 192kbps.
        /// </summary>
        Audio192kbps = 20,
        /// <summary>
        /// 224kbps.
        /// </summary>
        Audio224kbps = 21,
        /// <summary>
        /// 256kbps.
        /// </summary>
        Audio256kbps = 22,
        /// <summary>
        /// 320kbps.
        /// </summary>
        Audio320kbps = 23,
        /// <summary>
        /// 384kbps.
        /// </summary>
        Audio384kbps = 24,
        /// <summary>
        /// 448kbps.
        /// </summary>
        Audio448kbps = 25,
        /// <summary>
        /// 512kbps.
        /// </summary>
        Audio512kbps = 26,
        /// <summary>
        /// 1024kbps.
        /// </summary>
        Audio1024kbps = 27
    };

    /// <summary>
    /// All supported color conversion modes.
    /// </summary>
    public enum ColorConversionMode
    {
        /// <summary>
        /// ITU-R BT.709-5
        /// </summary>
        BT_709_5 = 0,

        /// <summary>
        /// ITU-R BT.601-6
        /// </summary>
        BT_601_6 = 1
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
        Stop = 0,
        /// <summary>
        /// Stop (with Replay button).
        /// </summary>
        StopWithReplayButton = 1,
        /// <summary>
        /// Loop
        /// </summary>
        Loop = 2,
        /// <summary>
        /// Go to URL
        /// </summary>
        GoToUrl = 3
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
        FirstFrame,
        /// <summary>
        /// A file.
        /// </summary>
        File
    }

    /// <summary>
    /// Closed caption types.
    /// </summary>
    public enum ClosedCaptionType
    {
        /// <summary>
        /// Closed Captions (Adobe FLV Captions).
        /// </summary>
        ClosedCaptions,
        /// <summary>
        /// Burned Into Video.
        /// </summary>
        BurnedIntoVideo,
        /// <summary>
        /// Closed Under Video (MP4 Captions).
        /// </summary>
        ClosedUnderVideo
    }

    /// <summary>
    /// Values are explicit, so they stay stable if they are persisted or passed across a boundary.
    /// </summary>
    public enum MarkerDisplay
    {
        TextOnly = 0,
        TextWithThumbnail = 1,
        ThumbnailOnly = 2
    }

    /// <summary>
    /// Only one theme is defined; 0 is also the default value, so an unset field reads as Remix.
    /// </summary>
    public enum NuevoOutputTheme
    {
        Remix = 0,
    }
}
