namespace CamtasiaRecorder
{
    /// <summary>
    /// Where the recorder is in a recording.
    /// </summary>
    public enum RecordingState
    {
        NotRecording,
        Recording,
        Paused
    }
}
