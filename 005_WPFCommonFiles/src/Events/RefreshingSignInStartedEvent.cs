using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when refreshing a sign in has started.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RefreshingSignInStartedEvent : PubSubEvent { }
}
