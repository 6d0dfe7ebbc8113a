namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Marks where the recording in progress is kept, so a crash can be recovered from.
    /// </summary>
    public interface ICrashRecoveryState
    {
        void SetRecoveryLocation(string recordingTempFolder);
        void ClearRecoveryLocation();
    }
}
