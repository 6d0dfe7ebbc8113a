namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Saves a finished recording and hands it on to the editor or the bridge.
    /// </summary>
    public interface IPostRecordingHandler
    {
        void SaveRecording(string source, string destination);
        void DeleteTemporaryRecording();
        void LaunchEditor(string destination);
        void LaunchBridge(string file);
    }
}
