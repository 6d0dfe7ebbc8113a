/*
 * Moves focus to the stop button when narration starts and to the start button when it ends,
 * following whichever narration view model the current ToolManager data context supplies.
 */
namespace WPFCamtasia.ToolPanel;

using System;
using System.Windows;
using WPFCamtasia.ViewModel;
using WPFCamtasia.VoiceNarration;
using INarrationViewModel = WPFCamtasia.VoiceNarration.INarrationViewModel;

public partial class ToolPanelVoiceNarration
{
    private INarrationViewModel? _narrationViewModel;

    public ToolPanelVoiceNarration()
    {
        InitializeComponent();

        DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Unhooking the previous view model first keeps an old one from moving focus after the
        // data context is replaced.
        if (_narrationViewModel != null)
        {
            _narrationViewModel.NarrationProcessStarted -= OnNarrationProcessStarted;
            _narrationViewModel.NarrationProcessEnded -= OnNarrationProcessEnded;
        }

        // A data context that is not a ToolManager, or is null, leaves no view model subscribed.
        var toolManager = e.NewValue as ToolManager;
        _narrationViewModel = toolManager?.NarrationVM;

        if (_narrationViewModel != null)
        {
            _narrationViewModel.NarrationProcessStarted += OnNarrationProcessStarted;
            _narrationViewModel.NarrationProcessEnded += OnNarrationProcessEnded;
        }
    }

    private void OnNarrationProcessEnded(object? sender, EventArgs e)
    {
        StartButton.Focus();
    }

    private void OnNarrationProcessStarted(object? sender, EventArgs e)
    {
        StopButton.Focus();
    }
}
