namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Gives the file name a finished recording is saved under; an empty name means cancelled.
    /// </summary>
    public interface IRecordingFileNameRule
    {
        string CreateFileName();
    }
}
