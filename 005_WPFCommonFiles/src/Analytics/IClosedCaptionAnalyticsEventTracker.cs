namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records caption imports, exports and speech-to-text captions.
    /// </summary>
    public interface IClosedCaptionAnalyticsEventTracker
    {
        void ImportedCaptionsSuccessfully(string captionFile);
        void ImportCaptionsFailed(string captionFile);
        void ExportedCaptionsSuccessfully(string captionFile);
        void ExportedCaptionsFailed(string captionFile);
        void AddedSpeechToTextCaptions();
    }
}
