namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// The smart player options an export used, as reported with it; all false by default.
    /// </summary>
    public record SmartPlayerSettings
    {
        public bool SmartPlayerIncluded { get; init; }
        public bool Scorm { get; init; }
        public bool Quizzing { get; init; }
        public bool Toc { get; init; }
    }
}
