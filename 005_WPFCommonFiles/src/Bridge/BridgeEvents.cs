/*
 * Declares Prism event-aggregator message types that publishers and subscribers exchange without
 * referencing each other.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Bridge
{
    [ExcludeFromCodeCoverage]
    public class BridgeAddToTimelineEvent : PubSubEvent
    {
    }

    /// <summary>
    /// Unlike the event above, this one delivers a string payload to subscribers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BridgeDeleteAndStartOverEvent : PubSubEvent<string>
    {
    }
}
