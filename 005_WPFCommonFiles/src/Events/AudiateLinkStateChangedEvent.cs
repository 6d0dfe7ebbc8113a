/*
 * A Prism pub-sub event whose payload is a single boolean state.
 */
using Prism.Events;

namespace WPFCommonFiles.Events
{
    public class AudiateLinkStateChangedEvent : PubSubEvent<bool>
    {
        
    }
}
