/*
 * Prism event without payload, published in StartDragDropBehavior's finally block when a drag
 * ends.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Drags
{
	[ExcludeFromCodeCoverage]
	public class ToolDragDropCompletedEvent : PubSubEvent
	{
		public ToolDragDropCompletedEvent()
		{
		}
	}
}
