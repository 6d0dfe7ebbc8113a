/*
 * Prism event type whose subscribers each receive one bool value.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class RegionCustomSelectionToggleEvent : PubSubEvent<bool>
    {
    }
}
