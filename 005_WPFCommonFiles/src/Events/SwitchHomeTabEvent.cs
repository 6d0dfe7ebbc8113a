using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using WPFCommonFiles.CamtasiaHome;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to switch the home tab through view models.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SwitchHomeTabEvent : PubSubEvent<HomeTabID> { }
}
