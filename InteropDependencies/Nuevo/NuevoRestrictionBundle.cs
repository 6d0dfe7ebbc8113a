namespace InteropDependencies.Nuevo
{
    /// <summary>
    /// A collection based bundling of restriction values used by the project inspector and project rule providers
    /// for nuevo restrictions.
    /// </summary>
    public class NuevoRestrictionBundle
    {
        #region Size Restriction
        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.Width
        /// </summary>
        public int MinimumWidth { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.Height
        /// </summary>
        public int MinimumHeight { get; set; }

        /// <summary>
        /// the maximum (legal) numeric value for ProjectRestriction.Width
        /// </summary>
        public int MaximumWidth { get; set; }

        /// <summary>
        /// the maximum (legal) numeric value for ProjectRestriction.Height
        /// </summary>
        public int MaximumHeight { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.Width for quizzes
        /// </summary>
        public int MinimumQuizOrTOCWidth { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.Height for quizzes
        /// </summary>
        public int MinimumQuizOrTOCHeight { get; set; }

        #endregion

        #region Framerate, Bitrate, Quality, Keyframe Restrictions

        /// <summary>
        /// Whether or not the machine version requires a valid framerate >= HotspotFrameRateMin
        /// </summary>
        public bool HasHotspots { get; set; }

        /// <summary>
        /// The hotspot frame rate min.
        /// </summary>
        public int HotspotFrameRateMin { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.FrameRate
        /// </summary>
        public int FrameRateMin { get; set; }

        /// <summary>
        /// the maximum (legal) numeric value for ProjectRestriction.FrameRate
        /// </summary>
        public int FrameRateMax { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.Keyframe
        /// </summary>
        public int KeyframeRateMin { get; set; }

        /// <summary>
        /// the maximum (legal) numeric value for ProjectRestriction.Keyframe
        /// </summary>
        public int KeyframeRateMax { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.VBR
        /// </summary>
        public int VideoBitrateMin { get; set; }

        /// <summary>
        /// the maximum (legal) numeric value for ProjectRestriction.VBR
        /// </summary>
        public int VideoBitrateMax { get; set; }

        /// <summary>
        /// the minimum (legal) numeric value for ProjectRestriction.Quality
        /// </summary>
        public double VideoQualityMin { get; set; }

        /// <summary>
        /// the maximum (legal) numeric value for ProjectRestriction.Quality
        /// </summary>
        public double VideoQualityMax { get; set; }
        #endregion

        #region Multiple Files / Audio (chapters)
        /// <summary>
        /// Determines if the output type has multifile selection as an option
        /// </summary>
        public bool CanHaveMultiFiles { get; set; }

        /// <summary>
        /// if we have audio, we can have chapters and table of contents in some machine versions
        /// </summary>
        public bool HasAudio { get; set; }

        #endregion

        #region TOC and Caption Profiles
        /// <summary>
        /// Determines if the output type has TOC marker points available as an option
        /// </summary>
        public bool CanHaveTableOfContents { get; set; }

        /// <summary>
        /// Determines if the output type has caption marker points available as an option.
        /// </summary>
        public bool CanHaveCaptions { get; set; }

        /// <summary>
        /// Determines if quiz points are available, and (if used) requires you to watch to
        /// the end.
        /// </summary>
        public bool QuizzingEnabled { get; set; }

        /// <summary>
        /// Determines if the output type has quizzing available as an option.
        /// </summary>
        public bool CanHaveQuizzing { get; set; }

        /// <summary>
        /// Determines if the output type has screen text available as an option
        /// </summary>
        public bool HasScreenText { get; set; }

        public bool HostedSmartPlayerEnabled { get; set; }

        #endregion
    }
}
