/*
 * Holds the currently active theme as a bindable property and raises ActiveThemeHasChanged after
 * every assignment, including assignments of the same theme, since the event is not tied to
 * SetProperty's outcome.
 */
using System;
using Theming.Model;
using WPFCommonViewModel.ViewModel;

namespace Theming.PickerControl;

public class ActiveThemeViewModel : ViewModelBase, IActiveTheme
{
    private ITheme _activeTheme;
    public ITheme ActiveTheme
    {
        get => _activeTheme;
        set
        {
            SetProperty(ref _activeTheme, value, nameof(ActiveTheme));
            ActiveThemeHasChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public event EventHandler ActiveThemeHasChanged;
}
