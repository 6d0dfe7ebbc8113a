using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to reset back to the default project state, such as when the presenter profile is changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ResetToDefaultProjectStateEvent : PubSubEvent<bool> { }
}
