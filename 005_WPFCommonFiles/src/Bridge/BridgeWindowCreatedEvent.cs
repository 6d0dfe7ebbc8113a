/*
 * Prism pub/sub event whose payload is an IWindow wrapper.
 */
using System.Diagnostics.CodeAnalysis;
using WPFSharedFiles.Wrappers;
using Prism.Events;

namespace WPFCommonFiles.Bridge
{
    [ExcludeFromCodeCoverage]
    public class BridgeWindowCreatedEvent : PubSubEvent<IWindow>
    {
    }
}
