/*
 * Prism pub-sub event with no payload, so subscribers receive only the signal.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.UserContent
{
    [ExcludeFromCodeCoverage]
    public class RecentProjectsUpdatedEvent : PubSubEvent
    {
    }
}
