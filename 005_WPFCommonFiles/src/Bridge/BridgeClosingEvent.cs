/*
 * Prism event with no payload; subscribers get only the notification.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Bridge
{
	[ExcludeFromCodeCoverage]
	public class BridgeClosingEvent : PubSubEvent
	{
	}
}
