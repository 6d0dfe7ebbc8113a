namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Picks how a finished recording is named, as the save preference says.
    /// </summary>
    public interface IRecorderFileNameRulePicker
    {
        IRecordingFileNameRule GetPicker();
        IRecordingFileNameRule GetUserChosenFileNameRule();
    }
}
