/*
 * Prism event without payload, published by StartDragDropBehavior just before DoDragDrop.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Drags
{
	[ExcludeFromCodeCoverage]
	public class ToolDragDropStartedEvent : PubSubEvent
	{
		public ToolDragDropStartedEvent()
		{
		}
	}
}
