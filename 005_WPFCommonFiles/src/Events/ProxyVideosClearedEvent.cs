using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we clear proxy videos.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ProxyVideosClearedEvent : PubSubEvent { }
}
