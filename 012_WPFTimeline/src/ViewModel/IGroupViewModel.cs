namespace WPFTimeline.ViewModel
{
    /// <summary>
    /// Models the behaviors specific to IGroupViewModel that are relied upon outslide of the ViewModel
    /// </summary>
    public interface IGroupViewModel
    {
        bool IsValidEffectDrag { get; }
        bool IsGroupExpanded { get; }
        bool IsValidAnimationDrag { get; }
        bool IsNotEditable { get; }
        /// <summary>
        /// Settable so that drag helpers can open or close a collapsed group's drop zone.
        /// </summary>
        bool IsCollapsedGroupDropZoneOpen { get; set; }

        void CancelOpenGroupTimer();
        /// <summary>
        /// Starts the timer that opens a collapsed group after the user hovers over it.
        /// CancelOpenGroupTimer stops it.
        /// </summary>
        void TriggerOpenGroupTimer();
        bool IsOpenGroupTimerRunning { get; }
    }
}
