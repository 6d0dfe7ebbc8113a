/*
 * Prism event type whose subscribers each receive a System.Drawing.Rectangle with integer
 * coordinates.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class UserDraggedToMoveOrSizeSelectionWindowEvent : PubSubEvent<System.Drawing.Rectangle>
    {
    }
}
