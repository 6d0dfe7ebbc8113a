/*
 * Prism pub/sub event type with no payload, excluded from code coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;


namespace WPFTimeline.DynamicCaption
{
    [ExcludeFromCodeCoverage]
    public class DynamicCaptionTimelineChangedEvent : PubSubEvent
    {
    }
}
