/*
 * Prism event that hands one string payload to its subscribers when published.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Bridge
{
	[ExcludeFromCodeCoverage]
	public class BridgeMediaImportedEvent : PubSubEvent<string>
	{
	}
}
