/*
 * Prism pub/sub event type carrying an IMediaHost payload, excluded from code coverage
 * measurement.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using WPFTimeline.Interfaces;

namespace WPFTimeline.Events
{
    [ExcludeFromCodeCoverage]
    public class SelectedTimelineTabHasChangedEvent : PubSubEvent<IMediaHost> { }
}
