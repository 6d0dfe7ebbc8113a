/*
 * Prism pub/sub event that carries one string payload and is excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Bridge
{
    [ExcludeFromCodeCoverage]
    public class BridgeAddToEmptyTimelineEvent : PubSubEvent<string>
    {
    }
}
