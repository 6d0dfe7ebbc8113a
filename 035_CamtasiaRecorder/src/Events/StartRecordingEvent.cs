namespace CamtasiaRecorder.Events
{
    using Prism.Events;

    /// <summary>
    /// Event used to start recording in Recorder mode.
    /// </summary>
    public class StartRecordingEvent : PubSubEvent
    {
    }
}
