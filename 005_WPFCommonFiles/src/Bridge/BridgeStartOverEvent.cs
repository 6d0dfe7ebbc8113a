/*
 * Prism pub-sub event with no payload, carrying only a start-over signal.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Bridge {
   [ExcludeFromCodeCoverage]
   public class BridgeStartOverEvent : PubSubEvent {
   }
}
