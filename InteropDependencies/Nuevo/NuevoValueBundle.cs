/*
 * Carries one set of Nuevo output settings as plain get-set properties. These cover player
 * controls, start screen and end action, embed and video sizes with their aspect flags, video
 * encoding, audio, table of contents, captions and quizzing, HTML and marker display, library
 * thumbnail, and hosted player options. It has no logic, validation or defaults of its own, so an
 * unset property holds false, 0, null or the enum's zero value. Paired values, such as a thumbnail
 * type and its file location, are separate properties, and nothing here keeps them consistent.
 */
namespace InteropDependencies.Nuevo
{
    public class NuevoValueBundle
    {
        public bool ProduceWithController { get; set; }

        public NuevoOutputTheme NuevoTheme { get; set; }

        public bool AutoHideControls { get; set; }

        public bool PauseAtStart { get; set; }

        public ThumbnailType StartScreenThumbnailType { get; set; }
        public string StartScreenThumbnailFileLocation { get; set; }

        public EndActionType EndAction { get; set; }
        public string EndActionGoToUrlLocation { get; set; }

        public bool MaintainEmbedAspectRatio { get; set; }
        /// <summary>
        /// Embed size is stored apart from VideoWidth and VideoHeight, and this class derives
        /// neither from the other.
        /// </summary>
        public int EmbedWidth { get; set; }
        public int EmbedHeight { get; set; }

        public bool MaintainAspectRatio { get; set; }
        public int VideoWidth { get; set; }
        public int VideoHeight { get; set; }

        public bool IsEditingDimension { get; set; }

        public bool IsAutoCalculateEmbedDimensions { get; set; }

        public int FrameRate { get; set; }

        public int KeyframeRate { get; set; }

        /// <summary>
        /// Mode, bitrate and quality are independent properties; all three are stored whatever the
        /// mode.
        /// </summary>
        public EncodingMode EncodeMode { get; set; }
        public int VideoBitrate { get; set; }
        public double VideoQuality { get; set; }

        public bool MultipleFilesBasedOnMarkers { get; set; }

        public H264Profile EncodingProfile { get; set; }
        public H264Level EncodingLevel { get; set; }

        public ColorConversionMode ColorConversionMode { get; set; }

        public bool EncodeAudio { get; set; }
        public AudioOutputBitrate AudioBitrate { get; set; }

        public bool TableOfContents { get; set; }
        public bool Searchable { get; set; }

        public bool Captions { get; set; }
        public ClosedCaptionType ClosedCaptioning { get; set; }
        public bool CaptionsInitiallyVisible { get; set; }
        public bool Quizzing { get; set; }

        public string HtmlTitle { get; set; }
        public bool NumberMarkerEntries { get; set; }
        public bool TOCInitiallyVisible { get; set; }
        public TOCPosition TOCPosition { get; set; }
        public MarkerDisplay MarkerDisplay { get; set; }
        public bool AllowCommentsForScreencast { get; set; }

        public ThumbnailType LibraryThumbnailType { get; set; }
        public string LibraryThumbnailFileLocation { get; set; }

        public HostedSmartPlayerType HostedSmartPlayer { get; set; }
        public SmartPlayerTheme SmartPlayerTheme { get; set; }
        public bool AllowFastForward { get; set; }
        public bool EnableSkipControls { get; set; }
        public int SkipDuration { get; set; }

    }
}
