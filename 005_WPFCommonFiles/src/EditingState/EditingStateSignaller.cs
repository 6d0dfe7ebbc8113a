/*
 * Tracks which editing modes and tabs are active and republishes each change both as a
 * property-change notification and as its own event. The brand-new-media and cursor/media path
 * flags mirror events from the timeline and editor interop. The marker, quiz and transcript flags
 * change only through SetIsParameterEditing and its three toggles, which also write the previous
 * and current mode into the shared editor config. IsParameterEditing and ParameterEditingLabel are
 * computed from those three flags and are re-announced whenever one of them changes.
 */
using System;
using InteropDependencies.PathEdit;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.EditingState;

public class EditingStateSignaller : ViewModelBase, IEditingStateSignaller
{
    private readonly ITimeline _timeline;
    private readonly IEditorConfig _editorConfig;
    private readonly WPFCommonFiles.Interfaces.IEditorInterop _editorInterop;

    private bool _isAudioEditing;
    private bool _isCursorTabShowing;
    private bool _isDynamicCaptionsTabShowing;
    private bool _isMarkerEditing;
    private bool _isQuizEditing;
    private bool _isTranscriptEditing;
    private bool _isBrandNewMediaBeingAdded;
    private bool _isCursorPathEditing;
    private bool _isMediaPathEditing;

    public EditingStateSignaller(ITimeline timeline, IEditorConfig editorConfig, WPFCommonFiles.Interfaces.IEditorInterop editorInterop)
    {
        _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
        _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
        _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));

        // These subscriptions keep three flags in step with external state; each handler writes
        // through a private setter so that the change and event notifications still fire.
        _timeline.BrandNewMediaBeingAddedChanged += BrandNewMediaBeingAddedChanged;
        _editorInterop.CursorPathEditingModeChanged += OnCursorPathEditingModeChanged;
        _editorInterop.MediaPathEditingModeChanged += OnMediaPathEditingModeChanged;
    }

    private void BrandNewMediaBeingAddedChanged(object sender, MediaBeingAddedChangedEventArgs e)
    {
        IsBrandNewMediaBeingAdded = e.State;
    }

    private void OnCursorPathEditingModeChanged(object sender, PathEditingModeChangedEventArgs e)
    {
        IsCursorPathEditing = e.IsEditing;
    }

    private void OnMediaPathEditingModeChanged(object sender, PathEditingModeChangedEventArgs e)
    {
        IsMediaPathEditing = e.IsEditing;
    }

    /// <summary>
    /// Plain auto-property: setting it raises no property-change notification or event, unlike the
    /// other flags.
    /// </summary>
    public bool IsProjectLoading { get; set; }

    public bool IsAudioEditing
    {
        get => _isAudioEditing;
        set
        {
            // SetProperty reports whether the value actually changed, so the event is raised only
            // on a real transition and never for a repeated assignment of the same value.
            if (SetProperty(ref _isAudioEditing, value))
            {
                IsAudioEditingChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public bool IsCursorTabShowing
    {
        get => _isCursorTabShowing;
        set
        {
            if (SetProperty(ref _isCursorTabShowing, value))
            {
                // The cursor image gate is updated before the event fires, so
                // IsCursorTabShowingChanged subscribers already see the gate in its new state.
                _editorInterop.GetCursorImageGate().SetCursorTabShowing(value);
                IsCursorTabShowingChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public bool IsDynamicCaptionsTabShowing
    {
        get => _isDynamicCaptionsTabShowing;
        set
        {
            if (SetProperty(ref _isDynamicCaptionsTabShowing, value))
            {
                IsDynamicCaptionsTabShowingChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public bool IsMarkerEditing
    {
        get => _isMarkerEditing;
        private set
        {
            if (SetProperty(ref _isMarkerEditing, value))
            {
                IsMarkerEditingChanged?.Invoke(this, EventArgs.Empty);
                // IsParameterEditing and ParameterEditingLabel have no backing fields, so bindings
                // learn of their new values only through these explicit notifications.
                OnPropertyChanged(nameof(IsParameterEditing));
                OnPropertyChanged(nameof(ParameterEditingLabel));
            }
        }
    }

    public bool IsQuizEditing
    {
        get => _isQuizEditing;
        private set
        {
            if (SetProperty(ref _isQuizEditing, value))
            {
                IsQuizEditingChanged?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged(nameof(IsParameterEditing));
                OnPropertyChanged(nameof(ParameterEditingLabel));
            }
        }
    }

    public bool IsTranscriptEditing
    {
        get => _isTranscriptEditing;
        private set
        {
            if (SetProperty(ref _isTranscriptEditing, value))
            {
                IsTranscriptEditingChanged?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged(nameof(IsParameterEditing));
                OnPropertyChanged(nameof(ParameterEditingLabel));
            }
        }
    }

    public bool IsParameterEditing
    {
        // True when any of the three parameter modes is on.
        get { return IsMarkerEditing || IsQuizEditing || IsTranscriptEditing; }
    }

    public bool IsBrandNewMediaBeingAdded
    {
        get => _isBrandNewMediaBeingAdded;
        // Announced only through property change; there is no dedicated event for this flag.
        private set => SetProperty(ref _isBrandNewMediaBeingAdded, value);
    }

    public string ParameterEditingLabel
    {
        get
        {
            // The checks run in a fixed order, so marker wins over quiz and quiz over transcript
            // if more than one flag is set; with none set the label is empty.
            if (IsMarkerEditing)
            {
                return WPFElementsRes.Properties.Resources.IDS_Markers_Tray;
            }
            if (IsQuizEditing)
            {
                return WPFElementsRes.Properties.Resources.IDS_Quiz_Tray;
            }
            if (IsTranscriptEditing)
            {
                return WPFElementsRes.Properties.Resources.IDS_Transcript;
            }
            return string.Empty;
        }
    }

    public bool IsCursorPathEditing
    {
        get => _isCursorPathEditing;
        private set
        {
            if (SetProperty(ref _isCursorPathEditing, value))
            {
                IsCursorPathEditingChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public bool IsMediaPathEditing
    {
        get => _isMediaPathEditing;
        private set
        {
            if (SetProperty(ref _isMediaPathEditing, value))
            {
                IsMediaPathEditingChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public event EventHandler IsAudioEditingChanged;
    public event EventHandler IsCursorTabShowingChanged;
    public event EventHandler IsDynamicCaptionsTabShowingChanged;
    public event EventHandler IsMarkerEditingChanged;
    public event EventHandler IsQuizEditingChanged;
    public event EventHandler IsTranscriptEditingChanged;
    /// <summary>
    /// Raised only by NotifyParameterTrackStateChanged, not by the individual marker, quiz or
    /// transcript setters.
    /// </summary>
    public event EventHandler IsParameterEditingChanged;
    public event EventHandler IsCursorPathEditingChanged;
    public event EventHandler IsMediaPathEditingChanged;

    public void NotifyParameterTrackStateChanged()
    {
        IsParameterEditingChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The previous mode must be computed before the setters run, using the same marker, quiz,
    /// transcript priority as the label. For example, with marker on, ToggleQuizEditing calls this
    /// with (false, true, false): the previous mode becomes Marker, marker turns off, quiz turns
    /// on, ShowEditingState becomes Quiz, and IsParameterEditingChanged is raised last.
    /// </summary>
    public void SetIsParameterEditing(bool isMarkerEditing, bool isQuizEditing, bool isTranscriptEditing)
    {
        // Set the previous state to the current state
        _editorConfig.GeneralConfig.PreviousParameterEditingState = IsMarkerEditing
            ? ParameterEditingType.Marker
            : IsQuizEditing
                ? ParameterEditingType.Quiz
                : IsTranscriptEditing
                    ? ParameterEditingType.Transcript
                    : ParameterEditingType.None;

        // Set the new state
        IsMarkerEditing = isMarkerEditing;
        // The setters run one at a time, so IsMarkerEditingChanged handlers can briefly see an
        // in-between state, such as marker already off while quiz is not yet on.
        IsQuizEditing = isQuizEditing;
        IsTranscriptEditing = isTranscriptEditing;

        // ShowEditingState follows the new arguments in the same priority order, and becomes None
        // when all three are false.
        if (isMarkerEditing)
        {
            _editorConfig.GeneralConfig.ShowEditingState = ParameterEditingType.Marker;
        }
        else if (isQuizEditing)
        {
            _editorConfig.GeneralConfig.ShowEditingState = ParameterEditingType.Quiz;
        }
        else if (isTranscriptEditing)
        {
            _editorConfig.GeneralConfig.ShowEditingState = ParameterEditingType.Transcript;
        }
        else
        {
            _editorConfig.GeneralConfig.ShowEditingState = ParameterEditingType.None;
        }

        // Both notifications fire on every call, even when no flag actually changed.
        OnPropertyChanged(nameof(IsParameterEditing));
        NotifyParameterTrackStateChanged();
    }

    public void ToggleMarkerEditing()
    {
        // Turns the flag on while forcing the other two off; if marker is already on, the call
        // turns every parameter mode off.
        SetIsParameterEditing(!IsMarkerEditing, false, false);
    }

    public void ToggleQuizEditing()
    {
        // Same pattern as the marker toggle, applied to quiz.
        SetIsParameterEditing(false, !IsQuizEditing, false);
    }

    public void ToggleTranscriptEditing()
    {
        // Same pattern as the marker toggle, applied to transcript.
        SetIsParameterEditing(false, false, !IsTranscriptEditing);
    }
}
