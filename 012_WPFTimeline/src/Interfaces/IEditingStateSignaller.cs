using System;

namespace WPFTimeline.Interfaces
{
    /// <summary>
    /// Exposes the timeline's editing modes, each paired with a change event that lets views react.
    /// </summary>
    public interface IEditingStateSignaller
    {
        bool IsAudioEditing { get; }
        event EventHandler IsAudioEditingChanged;

        bool IsMarkerEditing { get; }
        event EventHandler IsMarkerEditingChanged;

        bool IsQuizEditing { get; }
        event EventHandler IsQuizEditingChanged;

        /// <summary>
        /// Both flags are set in one call. The ghost and click behaviors give marker editing
        /// precedence when both are true.
        /// </summary>
        void SetIsParameterEditing(bool isMarkerEditing, bool isQuizEditing);
        void NotifyParameterTrackStateChanged();
        /// <summary>
        /// Covers marker and quiz editing together.
        /// </summary>
        bool IsParameterEditing { get; }
        event EventHandler IsParameterEditingChanged;

        // Track hover state for new media.
        // Some Timeline Media (e.g. Library Images) have a layout with an extra 2 pixels at the bottom
        // so if you add one of these to timeline and the mouse is not moving then we don't have any mouse message events
        // so the MediaView does not go into IsMouseOver mode.
        // This flag lets the MediaView handle the case when the new media is added and the mouse is not moved.
        bool IsBrandNewMediaBeingAdded { get; }
    }
}
