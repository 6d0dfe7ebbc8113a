using System;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.CaptionViewModel
{
    /// <summary>
    /// Handles selecting, editing and dragging captions on the timeline.
    /// </summary>
    public interface ICaptionManager
    {
        /// <summary>
        /// Raised when the selected caption changes.
        /// </summary>
        event EventHandler<SelectedCaptionChangedEventArgs> SelectedCaptionChanged;

        /// <summary>
        /// The currently selected <see cref="CaptionViewModel"/>.
        /// </summary>
        CaptionViewModel SelectedCaption { get; }

        /// <summary>
        /// Releases the manager's resources and event hooks; call this when discarding the manager.
        /// </summary>
        void Dispose();

        /// <summary>
        /// True if the given caption is currently visible.
        /// </summary>
        bool IsCaptionVisible(CaptionViewModel captionViewModel);

        /// <summary>
        /// Splits the given caption into two captions.
        /// </summary>
        void SplitCaption(CaptionViewModel captionViewModel);

        /// <summary>
        /// Check this before calling MergeCaptionWithPrevious, because the first caption has no
        /// previous caption to merge into.
        /// </summary>
        bool CanMergeCaptionWithPrevious(CaptionViewModel captionViewModel);

        /// <summary>
        /// Merges the given caption into the caption before it.
        /// </summary>
        void MergeCaptionWithPrevious(CaptionViewModel captionViewModel);

        /// <summary>
        /// Clears the text of the given caption.
        /// </summary>
        void DeleteCaptionText(CaptionViewModel captionViewModel);

        /// <summary>
        /// Recomputes SelectedCaption; the SelectedCaptionChanged event reports any change.
        /// </summary>
        void UpdateCaptionSelection();

        /// <summary>
        /// Opens a caption drag; UpdateDrag and EndDrag only apply between StartDrag and EndDrag.
        /// </summary>
        void StartDrag();

        /// <summary>
        /// Moves the caption to the given frame during an active drag.
        /// </summary>
        void UpdateDrag(CaptionViewModel caption, long frame);

        /// <summary>
        /// Ends the drag session opened by StartDrag.
        /// </summary>
        void EndDrag();
    }
}
