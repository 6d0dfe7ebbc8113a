/*
 * Prism event with no payload; subscribers receive only the notification.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.License
{
	[ExcludeFromCodeCoverage]
	public class LicenseStateChangedEvent : PubSubEvent
	{
	}
}
