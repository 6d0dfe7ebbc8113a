/*
 * Exposes the colors of the active theme as a palette, together with a theme picker and a command
 * for managing themes, which is obtained once from the injected delegate. ThemeColors is rebuilt
 * on every read. Both an active-theme change and a theme-list update raise its change
 * notification, so bound views read a fresh collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Theming.Helper;
using Theming.PickerControl;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.ViewModel;

namespace Theming.ViewModels
{
    public class ThemingColorPaletteViewModel : ViewModelBase
    {
        private readonly IThemeProvider _themeProvider;
        private readonly IActiveTheme _activeTheme;

        public ObservableCollection<ThemeColorViewModel> ThemeColors
            => InitializeThemeColors().ToObservableCollection();
        
        public IThemePickerViewModel ThemePickerViewModel { get; }
        
        public ThemingColorPaletteViewModel(
            GetManageThemesCommandFunction getManageThemesCommandFunction,
            IThemeProvider themeProvider,
            IThemePickerViewModel themePickerViewModel,
            IActiveTheme activeTheme)
        {
            if (getManageThemesCommandFunction == null)
                throw new ArgumentNullException(nameof(getManageThemesCommandFunction));
            
            EditThemeCommand = getManageThemesCommandFunction();
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            ThemePickerViewModel = themePickerViewModel ?? throw new ArgumentNullException(nameof(themePickerViewModel));
            _activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme));

            _activeTheme.ActiveThemeHasChanged += (_, __) => { OnPropertyChanged(nameof(ThemeColors)); };
            _themeProvider.ThemeListUpdated += (_, __) => { OnPropertyChanged(nameof(ThemeColors)); };
        }
        
        private IEnumerable<ThemeColorViewModel> InitializeThemeColors()
        {
            // Only entries with a color resource are kept, so unset theme colors stay out of the
            // palette.
            return ThemeColorViewModelCollectionGenerator.Generate(_activeTheme.ActiveTheme).Where(tcvm => tcvm.HasColor);
        }

        public ICommand EditThemeCommand { get; }

        /// <summary>
        /// Settable and not assigned by this class, so it remains null until it is set from
        /// outside.
        /// </summary>
        public ICommand SelectColorCommand { get; set; }
    }
}
