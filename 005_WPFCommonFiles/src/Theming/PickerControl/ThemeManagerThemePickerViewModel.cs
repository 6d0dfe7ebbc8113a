/*
 * Theme picker for theme management: selection stays local and is reported through
 * SelectedThemeHasChanged rather than applied anywhere, and its edit command does nothing. The
 * dropdown is rebuilt from the provider at construction and on every theme list update. After a
 * rebuild, the previous selection is kept if its theme Id is still listed; otherwise the first
 * item is selected. SelectTheme lets callers choose an item by theme Id.
 */
using System;
using System.Linq;
using Theming.Model;
using WPFCommonViewModel.Command;

namespace Theming.PickerControl
{
    public class ThemeManagerThemePickerViewModel : ThemePickerViewModel, IThemeManagerThemePickerViewModel
    {
        private ThemeMenuItemViewModel _selectedItem;

        public event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;

        public ThemeManagerThemePickerViewModel(IActiveTheme activeTheme, IThemeProvider themeProvider) 
            : base(activeTheme, themeProvider, () => new RelayCommand(() => { }))
        {
            PopulateThemeDropdown();
        }

        protected override void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            // Some theme was updated, so rebuild our menu
            PopulateThemeDropdown();

            // We just blew away all our objects, so reset our selected theme to the first in the group.  Unless the previous selection still exists
            if (AvailableThemeMenuItems.FirstOrDefault(at => at.Theme?.Id == SelectedItem.Theme.Id) == null)
            {
                SelectedItem = AvailableThemeMenuItems.FirstOrDefault();
            }
        }

        protected override void SetSelectedTheme(ThemeMenuItemViewModel themeMenuItemViewModel)
        {
            SelectedItem = themeMenuItemViewModel;
        }

        private void PopulateThemeDropdown()
        {
            RefreshAvailableThemeMenuItems();
        }

        public void SelectTheme(Guid themeId)
        {
            // When no item has this Id, FirstOrDefault yields null and that becomes the selection.
            SelectedItem = AvailableThemeMenuItems.FirstOrDefault(mt => mt.Theme.Id == themeId);
        }

        public override ThemeMenuItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    foreach (var themeMenuItem in AvailableThemeMenuItems)
                    {
                        if (themeMenuItem.IsCheckable)
                        {
                            themeMenuItem.IsChecked = themeMenuItem == _selectedItem;
                        }
                    }

                    // Fired only on an actual change, after the checkmarks are updated, carrying
                    // the new item's theme.
                    SelectedThemeHasChanged?.Invoke(this, new SelectedThemeEventArgs
                    {
                        Theme = SelectedItem.Theme,
                    });

                    OnPropertyChanged(nameof(AvailableThemeMenuItems));
                }
            }
        }
    }
}
