using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we need to launch the home window from outside the codebehind for it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LaunchCamtasiaHomeEvent : PubSubEvent { }
}
