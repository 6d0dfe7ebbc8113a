/*
 * A Prism publish/subscribe event with no payload, so subscribers learn only that it was
 * published.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Bridge
{
    [ExcludeFromCodeCoverage]
    public class BridgeCloseEvent : PubSubEvent
    {
    }
}
