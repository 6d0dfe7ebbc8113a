using System;
using System.Windows.Input;

namespace WPFTimeline.ViewModel
{
    /// <summary>
    /// Commands that change which media are selected, relative to the current selection, the
    /// playhead or the whole timeline.
    /// </summary>
    public interface ISelectionInfoViewModel
    {
        /// <summary>
        /// Moves the selection to the media before the current selection.
        /// </summary>
        ICommand SelectPrecedingMediaCommand { get; }
        /// <summary>
        /// Moves the selection to the media after the current selection.
        /// </summary>
        ICommand SelectSucceedingMediaCommand { get; }
        /// <summary>
        /// Extends the selection back to the beginning of the media.
        /// </summary>
        ICommand SelectToBeginningOfMediaCommand { get; }
        /// <summary>
        /// Extends the selection forward to the end of the media.
        /// </summary>
        ICommand SelectToEndOfMediaCommand { get; }

        /// <summary>
        /// Selects all media under the playhead.
        /// </summary>
        ICommand SelectAllMediaUnderPlayheadCommand { get; }

        /// <summary>
        /// Selects all media on the timeline.
        /// </summary>
        ICommand SelectAllMediaCommand { get; }

        /// <summary>
        /// Selects all media on the timeline to the left.
        /// </summary>
        ICommand SelectAllMediaToLeftCommand { get; }

        /// <summary>
        /// Selects all media on the timeline to the right.
        /// </summary>
        ICommand SelectAllMediaToRightCommand { get; }

        /// <summary>
        /// Selects the first media at the playhead, or the next one if media is already selected.
        /// </summary>
        ICommand SelectFirstOrNextMediaAtPlayheadCommand { get; }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        ICommand ClearSelectionCommand { get; }
        /// <summary>
        /// Convert selected items to a new composite.
        /// </summary>
        ICommand ProduceSelectionCommand { get; }
    }
}
