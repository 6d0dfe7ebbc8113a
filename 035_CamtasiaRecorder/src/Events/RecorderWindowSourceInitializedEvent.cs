/*
 * Prism pub/sub event that carries a native-sized integer payload to its subscribers.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class RecorderWindowSourceInitializedEvent : PubSubEvent<nint>
    { }
}
