namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Finds and repairs a recording left over from a crash.
    /// </summary>
    public interface ICrashRecovery
    {
        bool IsRecoveryNeeded();
        string Recover();
        void DeleteTempRecordingDirectory();
    }
}
