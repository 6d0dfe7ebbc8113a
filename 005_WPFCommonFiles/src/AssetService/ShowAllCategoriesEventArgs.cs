/*
 * Prism pub-sub event with no payload; subscribers receive only the notification itself.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.AssetService
{
	[ExcludeFromCodeCoverage]
	public class ShowAllCategoriesEventArgs : PubSubEvent
	{
	}
}
