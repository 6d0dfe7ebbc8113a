/*
 * A plain holder for the view model, resize mode and title that DetachedWindowCreator applies; it
 * contains no logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using WPFCamtasia.ViewModel;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.DetachableContainer;

[ExcludeFromCodeCoverage]
public class DetachedWindowProperties
{
    public IMainWindowViewModel? WindowViewModel { get; set; }

    public ResizeMode ResizeMode { get; set; }

    public string? WindowTitle { get; set; }
}
