/*
 * A Prism pub/sub event that carries a System.Drawing.Rectangle payload to subscribers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
	[ExcludeFromCodeCoverage]
	public class MoveSelectionWindowEvent : PubSubEvent<Rectangle>
	{
    }
}
