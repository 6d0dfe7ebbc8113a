/*
 * Holds the current theme for the theming UI and notifies listeners when it is set, through both
 * property-change notification and a plain event.
 */
using System;
using WPFCommonViewModel.ViewModel;
using Theming.Model;

namespace Theming.PickerControl
{
    public class ActiveThemeViewModel : ViewModelBase, IActiveTheme
    {
        private ITheme _activeTheme;
        public ITheme ActiveTheme
        {
            get => _activeTheme;
            set
            {
                SetProperty(ref _activeTheme, value, nameof(ActiveTheme));
                // Raised on every set, including when the same theme is assigned again and
                // SetProperty reports no change.
                ActiveThemeHasChanged?.Invoke(this,EventArgs.Empty);
            }
        }

        public event EventHandler ActiveThemeHasChanged;
    }
}
