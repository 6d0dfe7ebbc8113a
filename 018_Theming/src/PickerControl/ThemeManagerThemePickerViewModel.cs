/*
 * Theme picker used inside the theme manager. Its selection is kept separately from the shared
 * active theme, and its list holds theme entries only. It reuses the base list building but drops
 * the separator and manage entry, overrides selection so choosing an entry changes only this
 * picker's SelectedItem, and raises SelectedThemeHasChanged with the chosen theme. After the
 * provider updates the list, it keeps the selection by theme id or falls back to the first entry.
 */
using System;
using System.Linq;
using Theming.Properties;
using WPFCommonViewModel.Command;
using Theming.Model;

namespace Theming.PickerControl
{
    public class ThemeManagerThemePickerViewModel : ThemePickerViewModel, IThemeManagerThemePickerViewModel
    {
        public event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;

        /// <summary>
        /// The base constructor requires a manage-themes command, so a command that does nothing is
        /// passed; the rebuild below removes the entry that uses it.
        /// </summary>
        public ThemeManagerThemePickerViewModel(
            IActiveTheme activeTheme, 
            IThemeProvider themeProvider
        ) : base (
            activeTheme,
            themeProvider,
            () => new RelayCommand(() => { })
        )
        {
            // The base constructor has already filled the list with a separator and a manage
            // entry; rebuilding with RefreshAvailableThemeMenuItems leaves theme entries only.
            PopulateThemeDropdown();
        }

        /// <summary>
        /// Rebuilds with theme entries only. If no entry has the selected theme's id, the first
        /// entry is selected. The lookup reads SelectedItem.Theme, so a selection must exist.
        /// </summary>
        protected override void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            PopulateThemeDropdown();

            ThemeMenuItemViewModel themeMenuItemViewModel =
                AvailableThemeMenuItems.FirstOrDefault(at => at.Theme?.Id == this.SelectedItem.Theme.Id);
            
            if (themeMenuItemViewModel == null)
            {
                SelectedItem = AvailableThemeMenuItems.FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces the base behavior so that a menu click does not set the shared active theme and
        /// does not raise ThemeSelected.
        /// </summary>
        protected override void SetSelectedTheme(ThemeMenuItemViewModel themeMenuItemViewModel)
        {
            SelectedItem = themeMenuItemViewModel;
        }

        private void PopulateThemeDropdown()
        {
            RefreshAvailableThemeMenuItems();
        }

        /// <summary>
        /// Selects the entry whose theme has this Guid, comparing ids rather than instances.
        /// </summary>
        public void SelectTheme(Guid themeId)
        {
            SelectedItem = AvailableThemeMenuItems.FirstOrDefault(mt => mt.Theme.Id == themeId);
        }

        private ThemeMenuItemViewModel _selectedItem;
        /// <summary>
        /// Backed by its own field, unlike the base getter, which follows the active theme. Check
        /// marks are set by reference equality, so only the exact selected entry is checked.
        /// </summary>
        public override ThemeMenuItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value, nameof(SelectedItem)))
                {
                    foreach (ThemeMenuItemViewModel menuItemViewModel in AvailableThemeMenuItems)
                    {
                        if (menuItemViewModel.IsCheckable)
                        {
                            menuItemViewModel.IsChecked = (menuItemViewModel == _selectedItem);
                        }
                    }

                    // Raised only when SetProperty reports a change, after the check marks are
                    // updated, so handlers see a consistent list.
                    SelectedThemeHasChanged?.Invoke(this, new SelectedThemeEventArgs { Theme = SelectedItem.Theme });

                    // Notifies bindings on the list property so they re-read entries whose check
                    // state changed.
                    OnPropertyChanged(nameof(AvailableThemeMenuItems));
                }
            }
        }

        private const int _maxThemeNameLength = 24;
        private const string _themeCreatedEvent = "ThemeCreated";
    }


}
