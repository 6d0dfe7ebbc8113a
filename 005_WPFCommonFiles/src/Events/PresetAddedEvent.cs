/*
 * A Prism pub-sub event that publishes a ToolMode value as payload.
 */
using InteropDependencies;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    public class PresetAddedEvent : PubSubEvent<ToolMode>
    {

    }
}
