using System;
using System.Collections.Generic;

namespace InteropDependencies
{
    /// <summary>
    /// Raised by the engine when the preview should offer the replace operations for a drop.
    /// </summary>
    public class ShowPreviewReplaceOperationContextMenuEventArgs : EventArgs
    {
        public ShowPreviewReplaceOperationContextMenuEventArgs(IEnumerable<PreviewReplaceOption> previewReplaceOptions)
        {
            PreviewReplaceOptions = previewReplaceOptions;
        }

        /// <summary>
        /// The replace operations to offer, in menu order.
        /// </summary>
        public IEnumerable<PreviewReplaceOption> PreviewReplaceOptions { get; }
    }
}
