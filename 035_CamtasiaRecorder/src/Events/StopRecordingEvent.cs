namespace CamtasiaRecorder.Events
{
    using System.Diagnostics.CodeAnalysis;
    using Prism.Events;

    /// <summary>
    /// The stop recording event.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StopRecordingEvent : PubSubEvent
    {
    }
}
