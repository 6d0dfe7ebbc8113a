using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we enter into editing an open custom cursor session.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StartedEditingCustomCursorEvent : PubSubEvent<(string, string)>
    {
    }
}
