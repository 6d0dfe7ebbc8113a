namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// How a finished recording gets its file name.
    /// </summary>
    public enum RecordingSavePreference
    {
        PromptForSaving,
        AutoSaveToSpecificFolder
    }
}
