/*
 * Declares a Prism pub-sub event whose payload is a single string.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Bridge
{

    [ExcludeFromCodeCoverage]
    public class ImportToBridgeFromHomeWindowEvent : PubSubEvent<string>
    {
    }
}
