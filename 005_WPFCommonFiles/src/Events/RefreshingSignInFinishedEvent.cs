using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when refreshing a sign in has finished.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RefreshingSignInFinishedEvent : PubSubEvent { }
}
