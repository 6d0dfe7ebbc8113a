/*
 * Tracks which editor UI elements are enabled as one flags value and exposes each element as a
 * bindable bool property. Enable and Disable set or clear the requested bits through the
 * EnabledStateElements setter, which raises change notifications for the whole value and for every
 * derived bool when it changes. The PlayerView bit is also forwarded to the editor interop, if one
 * was given. After each call whose mask is not None, EnabledStateChanged is raised.
 */
#nullable enable

using System;
using System.Linq;
using InteropDependencies;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.DataTypes;

/// <inheritdoc cref="IEnabledState" />
public class EnabledStateManager : ViewModelBase, IEnabledState
{
    /// <summary>
    /// Optional; when null, PlayerView changes update only the flags and nothing is forwarded to
    /// the editor.
    /// </summary>
    private readonly IEditorInterop? _editorInterop;
    /// <summary>
    /// Backing bits for EnabledStateElements, starting at the enum's default zero value; the bool
    /// properties read this field directly.
    /// </summary>
    private EnabledStateElement _enabledStateElements;

    /// <param name="editorInterop"><inheritdoc cref="IEditorInterop" path="/summary"/></param>
    public EnabledStateManager(IEditorInterop? editorInterop)
    {
        _editorInterop = editorInterop;
    }

    /// <inheritdoc />
    public void Disable(EnabledStateElement elements = EnabledStateElement.All)
    {
        // None returns early, so the interop is not called and EnabledStateChanged is not raised.
        if (elements == EnabledStateElement.None)
        {
            return;
        }

        if (elements.HasFlag(EnabledStateElement.PlayerView))
        {
            // Any mask that contains the PlayerView bit also turns the player view off in the
            // editor.
            _editorInterop?.EnablePlayerView(false);
        }

        // Only the exact All value takes this shortcut; any other mask clears its bits one flag at
        // a time.
        if (elements == EnabledStateElement.All)
        {
            EnabledStateElements = EnabledStateElement.None;
        }
        else
        {
            // Each defined enum value whose bits all lie in the mask is cleared; for example,
            // Disable(Timeline | ToolBar) on an All state clears just those two bits. A value of
            // zero always passes HasFlag, but clearing it changes nothing.
            foreach (EnabledStateElement flag in Enum.GetValues(typeof(EnabledStateElement)).Cast<EnabledStateElement>().Where(flag => elements.HasFlag(flag)))
            {
                // Each assignment goes through the setter, so notifications can fire once per
                // cleared flag.
                EnabledStateElements &= ~flag;
            }
        }

        // Raised even when no bit actually changed.
        OnEnabledStateChanged(EventArgs.Empty);
    }

    /// <inheritdoc />
    public void Enable(EnabledStateElement elements = EnabledStateElement.All)
    {
        if (elements == EnabledStateElement.None)
        {
            return;
        }

        if (elements.HasFlag(EnabledStateElement.PlayerView))
        {
            _editorInterop?.EnablePlayerView(true);
        }

        if (elements == EnabledStateElement.All)
        {
            EnabledStateElements = EnabledStateElement.All;
        }
        else
        {
            // Same walk as in Disable, but each matching value is OR-ed in, with one setter call
            // each.
            foreach (EnabledStateElement flag in Enum.GetValues(typeof(EnabledStateElement)).Cast<EnabledStateElement>().Where(flag => elements.HasFlag(flag)))
            {
                EnabledStateElements |= flag;
            }
        }

        OnEnabledStateChanged(EventArgs.Empty);
    }

    /// <inheritdoc />
    public event EventHandler? EnabledStateChanged;

    /// <summary>
    /// Invoked when the enabled state has changed.
    /// </summary>
    /// <param name="e"><inheritdoc cref="EventArgs" path="/summary"/></param>
    protected virtual void OnEnabledStateChanged(EventArgs e)
    {
        EnabledStateChanged?.Invoke(this, e);
    }

    /// <inheritdoc />
    public EnabledStateElement EnabledStateElements
    {
        get => _enabledStateElements;
        set
        {
            // The derived bools are announced only when SetProperty reports a change. Each one
            // reads the backing field, so any new bool property must be added to this list or its
            // bindings will not refresh.
            if (SetProperty(ref _enabledStateElements, value))
            {
                OnPropertyChanged(nameof(IsTimelineEnabled));
                OnPropertyChanged(nameof(IsToolBarEnabled));
                OnPropertyChanged(nameof(IsMainWindowMenuEnabled));
                OnPropertyChanged(nameof(IsRecorderButtonEnabled));
                OnPropertyChanged(nameof(IsShareButtonEnabled));
                OnPropertyChanged(nameof(IsIdentitySignInEnabled));
                OnPropertyChanged(nameof(IsCanvasModeSelectorEnabled));
                OnPropertyChanged(nameof(MainWindowKeyBindingsEnabled));
                OnPropertyChanged(nameof(ArePlaybackControlsEnabled));
                OnPropertyChanged(nameof(IsPlayerViewEnabled));
                OnPropertyChanged(nameof(IsDragDropEnabled));
                OnPropertyChanged(nameof(IsCamtasiaHomeButtonEnabled));
                OnPropertyChanged(nameof(IsDownloadDropdownEnabled));
            }
        }
    }

    /// <inheritdoc />
    public bool IsTimelineEnabled => _enabledStateElements.HasFlag(EnabledStateElement.Timeline);

    /// <inheritdoc />
    public bool IsToolBarEnabled => _enabledStateElements.HasFlag(EnabledStateElement.ToolBar);

    /// <inheritdoc />
    public bool IsMainWindowMenuEnabled => _enabledStateElements.HasFlag(EnabledStateElement.MainWindowMenu);

    /// <inheritdoc />
    public bool IsCamtasiaHomeButtonEnabled => _enabledStateElements.HasFlag(EnabledStateElement.CamtasiaHomeButton);

    /// <inheritdoc />
    public bool IsShareButtonEnabled => _enabledStateElements.HasFlag(EnabledStateElement.ShareButton);

    /// <inheritdoc />
    public bool IsIdentitySignInEnabled => _enabledStateElements.HasFlag(EnabledStateElement.IdentitySignIn);

    /// <inheritdoc />
    public bool IsCanvasModeSelectorEnabled => _enabledStateElements.HasFlag(EnabledStateElement.CanvasModeSelector);

    /// <inheritdoc />
    public bool MainWindowKeyBindingsEnabled => _enabledStateElements.HasFlag(EnabledStateElement.MainWindowKeyBindings);

    /// <inheritdoc />
    public bool ArePlaybackControlsEnabled => _enabledStateElements.HasFlag(EnabledStateElement.PlaybackControls);

    /// <inheritdoc />
    public bool IsPlayerViewEnabled => _enabledStateElements.HasFlag(EnabledStateElement.PlayerView);

    /// <inheritdoc />
    public bool IsDragDropEnabled => _enabledStateElements.HasFlag(EnabledStateElement.DragDrop);

    /// <inheritdoc />
    public bool IsRecorderButtonEnabled => _enabledStateElements.HasFlag(EnabledStateElement.RecorderButton);

    /// <inheritdoc />
    public bool IsDownloadDropdownEnabled => _enabledStateElements.HasFlag(EnabledStateElement.DownloadDropdown);
}
