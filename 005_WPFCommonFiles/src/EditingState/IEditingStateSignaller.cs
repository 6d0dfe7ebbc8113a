/*
 * Shared editing-state flags, most paired with a change event. Audio editing, the cursor tab and
 * the captions tab can be set directly. Marker, quiz and transcript editing are read-only here, so
 * callers change them through SetIsParameterEditing or the Toggle methods. Cursor-path and
 * media-path editing are read-only and have no setter method here.
 */
using System;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.EditingState
{
    public interface IEditingStateSignaller
    {
        bool IsAudioEditing { get; set; }
        event EventHandler IsAudioEditingChanged;

        bool IsCursorTabShowing { get; set; }
        event EventHandler IsCursorTabShowingChanged;

        bool IsDynamicCaptionsTabShowing { get; set; }
        event EventHandler IsDynamicCaptionsTabShowingChanged;

        bool IsMarkerEditing { get; }
        event EventHandler IsMarkerEditingChanged;

        bool IsQuizEditing { get; }
        event EventHandler IsQuizEditingChanged;

        bool IsTranscriptEditing { get; }
        event EventHandler IsTranscriptEditingChanged;

        bool IsCursorPathEditing { get; }
        event EventHandler IsCursorPathEditingChanged;

        bool IsMediaPathEditing { get; }
        event EventHandler IsMediaPathEditingChanged;

        /// <summary>
        /// Sets all three modes in one call, rather than through three separate toggles.
        /// </summary>
        void SetIsParameterEditing(bool isMarkerEditing, bool isQuizEditing, bool isTranscriptEditing);
        void ToggleMarkerEditing();
        void ToggleQuizEditing();
        void ToggleTranscriptEditing();
        void NotifyParameterTrackStateChanged();

        bool IsParameterEditing { get;  }
        string ParameterEditingLabel { get; }
        event EventHandler IsParameterEditingChanged;

        bool IsBrandNewMediaBeingAdded { get; }
        bool IsProjectLoading { get; set; }
    }
}
