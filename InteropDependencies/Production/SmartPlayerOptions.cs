namespace InteropDependencies.Production
{
    /// <summary>
    /// Everything the engine needs to write the interactive player files for a produced MP4: the
    /// video, the player's look and behavior, and the e-learning package settings.
    /// </summary>
    public class SmartPlayerOptions
    {
        public string MP4TempFullPath { get; set; }

        public string MP4FinalFullPath { get; set; }

        public int VideoWidth { get; set; }

        public int VideoHeight { get; set; }

        public int VideoFrameRate { get; set; }

        public bool IsExportSmartPlayerFiles { get; set; }

        public SmartPlayerControllerTheme PlayerTheme { get; set; }

        public bool AutoHideControls { get; set; }

        public SmartPlayerAfterVideoOption AfterVideoOption { get; set; }

        public string AfterVideoUrl { get; set; }

        public bool IsCustomFirstFrame { get; set; }

        public string FirstFramePath { get; set; }

        public int EmbedWidth { get; set; }

        public int EmbedHeight { get; set; }

        public string HtmlTitle { get; set; }

        public bool EnableFastForward { get; set; }

        public bool EnableSkip { get; set; }

        public int SkipDurationSeconds { get; set; }

        public bool EnableTableOfContents { get; set; }

        public bool Searchable { get; set; }

        public bool EnableCaptions { get; set; }

        public SmartPlayerCaptionType CaptionType { get; set; }

        public bool CaptionsInitiallyVisible { get; set; }

        public bool EnableQuizzes { get; set; }

        public bool UseScorm { get; set; }

        public SCORMVersion ScormVersion { get; set; }

        public string ScormCourseIdentifier { get; set; }

        public string ScormCourseTitle { get; set; }

        public string ScormCourseDescription { get; set; }

        public string ScormCourseLanguage { get; set; }

        public string ScormLessonTitle { get; set; }

        /// <summary>
        /// Score in percent a learner needs to pass.
        /// </summary>
        public int ScormPassingScore { get; set; }

        /// <summary>
        /// Share of the video in percent a learner must watch.
        /// </summary>
        public int ScormViewingPercentageRequired { get; set; }
    }
}
