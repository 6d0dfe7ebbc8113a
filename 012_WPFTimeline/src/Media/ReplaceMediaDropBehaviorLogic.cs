/*
 * Holds the drop target a drag acts on and maps each drag step to a call on it. Entering starts a
 * replacement, leaving finishes it, and dropping passes the dragged contents and drag type to
 * ReplaceMediaWithMedia. Enter, over and drop mark the DragEventData handled, but leave does not.
 */
using System;

namespace WPFTimeline.Media
{
    public class ReplaceMediaDropBehaviorLogic
    {
        private readonly IReplaceMediaDropTarget _replaceMediaDropTarget;

        public ReplaceMediaDropBehaviorLogic(IReplaceMediaDropTarget replaceMediaDropTarget)
        {
            _replaceMediaDropTarget = replaceMediaDropTarget ?? throw new ArgumentNullException(nameof(replaceMediaDropTarget));
        }

        /// <summary>
        /// This is a substring test, not an equality test: it returns true when the identifier
        /// occurs anywhere inside one of the three fixed names, so both an exact name and any part
        /// of one match.
        /// </summary>
        public bool IsValidDragIdentifier(string dragIdentifier)
        {
            return "CAMTASIA_19_CALLOUT_FORMAT*".Contains(dragIdentifier) ||
                   "CAMTASIA_19_MEDIA_FORMAT".Contains(dragIdentifier) ||
                   "CAMTASIA_19_ASSET_FORMAT".Contains(dragIdentifier);
        }

        public void DragEnter(DragEventData dragEventData)
        {
            _replaceMediaDropTarget.StartReplacingMedia();
            dragEventData.Handled = true;
        }

        public void DragOver(DragEventData dragEventData)
        {
            dragEventData.Handled = true;
        }

        public void DragLeave()
        {
            _replaceMediaDropTarget.FinishReplacingMedia();
        }

        public void Drop(DragEventData dragEventData)
        {
            _replaceMediaDropTarget.ReplaceMediaWithMedia(dragEventData.DragContents, dragEventData.DragType);
            dragEventData.Handled = true;
        }
    }
}
