/*
 * Prism pub/sub event type whose payload is an IMediaHost instance.
 */
using Prism.Events;
using WPFTimeline.Interfaces;

namespace WPFTimeline.Events
{
    public class OpenTimelineTabEvent : PubSubEvent<IMediaHost> { }
}
