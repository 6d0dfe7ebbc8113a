/*
 * A payload-free Prism pub-sub event, excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    [ExcludeFromCodeCoverage]
    public class LaunchCamtasiaHomeFromEditorEvent : PubSubEvent
    {
    }
}
