/*
 * A Prism pub-sub event published and subscribed without any payload.
 */
using Prism.Events;

namespace WPFCommonFiles.Events
{
    public class QuickStartGuideLaunchedEvent : PubSubEvent { }
}
