using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when preferences have been updated so that we can reapply any values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PreferencesUpdatedEvent : PubSubEvent { }
}
