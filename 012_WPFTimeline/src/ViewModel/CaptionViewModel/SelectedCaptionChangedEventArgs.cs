/*
 * Carries the caption view model that became selected with a selection-change event.
 */
using System;

namespace WPFTimeline.ViewModel.CaptionViewModel;

public class SelectedCaptionChangedEventArgs : EventArgs
{
    public CaptionViewModel SelectedCaption { get; set; }
}
